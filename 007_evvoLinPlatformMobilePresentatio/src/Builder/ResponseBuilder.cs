/*
 * Extends Builder with a list of loader results and two flags, Loaded and Shown, that this class
 * only stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Mobile.Presentation.Loader;

namespace evvoLin.Platform.Mobile.Presentation.Builder
{
    public class ResponseBuilder : Builder
    {
        private List<LoaderResult> data = new List<LoaderResult>();
        public ResponseBuilder(IBuilderContext context) : base(context)
        {    
        }

        public bool Loaded { get; set; } 
       
        public bool Shown { get; set; }     

        public List<LoaderResult> Data
        {
            get { return data; }

            set
            {
                // Copies the incoming list and turns null into an empty list, so Data is never
                // null.
                data = value != null ? value.ToList() : new List<LoaderResult>();
            }
        }

        public virtual void Result(Action<List<LoaderResult>> action)
        {
            // The field is read when the step runs, so Data assigned before then is what the
            // callback gets.
            Run(() => action.Invoke(data));
        }
    }
}
