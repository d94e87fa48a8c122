/*
 * Bundles the widget repository, dispatcher and application controller given at construction, so
 * builders reach them through one object. The repository is exposed under the name RequestFacade.
 * Nothing here replaces them, so every property returns the constructor's instance.
 */
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Mobile.Presentation.Builder
{
    public class BuilderContext : IRequestBuilderContext
    {
        private readonly IWidgetRepository _repository;      
        private readonly IDispatcher _dispatcher;
        private readonly IApplicationController _application;

        public BuilderContext(IWidgetRepository repository, IDispatcher dispatcher, IApplicationController application)
        {
            _repository = repository;          
            _dispatcher = dispatcher;
            _application = application;
        }

        public IDispatcher Dispatcher
        {
            get
            {
                return _dispatcher;
            }
        }

        public IWidgetRepository RequestFacade
        {
            get { return _repository; }
        }
      

        public IApplicationController Application
        {
            get { return _application; }
        }
    }
}
