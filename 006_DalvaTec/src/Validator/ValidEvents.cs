/*
 * Declares the delegates and transfer-type enum used for validation events. Also adds two helpers
 * that Validator_XMLRelation calls to raise error events. Each helper fires only when a handler is
 * attached; with none attached, the message is dropped.
 */
using DalvaTec.Service;

namespace DalvaTec.Validator
{
    public delegate void ValidErrorCollect(UserMessage msg);
    public delegate void ValidErrorEventHandler(object sender, Args_ValidEvent args);
    public delegate void ValidStartedEventHandler(object sender, Args_ValidEvent args);
    public delegate void ValidEndedEventHandler(object sender, Args_ValidEvent args);

    public enum TransType { import, valid, sent }

    public partial class Validator_XMLRelation
    {
        private void raiseValidErrorCollect(UserMessage msg)
        {
            if (validErrorCollectHandler != null)
                validErrorCollectHandler(msg);
        }

        private void raiseValidError(object sender, Args_ValidEvent args)
        {
            if (validErrorHandler != null)
                validErrorHandler(sender, args);
        }
    }
}
