/*
 * Copies the value of the command's EncryptKey parameter into the encryption service. Without that
 * parameter, the service keeps its current key.
 */
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class EncryptKeyCommand : IAppCommand
    {
        private readonly IEncryptService encryptService;
        private readonly ILog log;

        public EncryptKeyCommand(IEncryptService encryptService, ILog log)
        {
            this.encryptService = encryptService;
            this.log = log;
        }

        public void Process(ICommandContext context, Command command)
        {
            // Only the first EncryptKey entry is read, and later duplicates are ignored.
            var param = command.Params.FirstOrDefault(c => c.Key == "EncryptKey");

            if (param != null)
            {
                encryptService.EncryptKey = param.Value;
            }
        }
    }
}
