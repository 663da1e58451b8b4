/*
 * Runs two validation passes over each File045 and merges their events into one log, one message
 * list and one pass/fail flag. The first pass is the structural sequence check and the second is
 * Validator_XML. The private handlers append text to m_LogIn and forward the started, ended and
 * error events to this controller's own subscribers. Any error or collected message clears the
 * flag. The flag starts true and nothing here sets it back, so ValidResult covers every Valid call
 * made on the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DalvaTec.Validator
{
    public class ValidController
    {
        #region 壽EventHandler﹚
        public event ValidStartedEventHandler validStarted;
        public event ValidEndedEventHandler validEnded;
        public event ValidErrorEventHandler validError;
        #endregion

        /// <summary>
        /// Text log built in event order: start messages, end messages followed by 結束 and a blank
        /// line, and error messages.
        /// </summary>
        public StringBuilder m_LogIn = new StringBuilder();
        private List<File045> m_File045s;
        /// <summary>
        /// Starts true and is set false by either error handler; it is never reset, so it reflects
        /// all passes run on this instance.
        /// </summary>
        private bool validResult = true;
        /// <summary>
        /// Receives the messages from the validErrorCollect events of both validators, in arrival
        /// order.
        /// </summary>
        public List<DalvaTec.Service.UserMessage> MegCollect = new List<DalvaTec.Service.UserMessage>();
        #region .ctor
        public ValidController(List<File045> pFile045s)
        {
            m_File045s = pFile045s;
        }
        #endregion

        #region 硲d舱

        /// <summary>
        /// For each file the sequence validator finishes before Validator_XML starts, so log
        /// entries stay grouped per file. Only Validator_XML is subscribed to validError;
        /// Validator_XMLSeq reports failures only through collected messages.
        /// </summary>
        public void Valid()
        {
            foreach (File045 p045 in m_File045s)
            {
                Validator_XMLSeq seqVad = new Validator_XMLSeq(p045);
                seqVad.validStarted += new ValidStartedEventHandler(onValidStarted);
                seqVad.validErrorCollect += new ValidErrorCollect(onValidErrorCollect);
                seqVad.validEnded += new ValidEndedEventHandler(onValidEnded);
                seqVad.Valid();

                Validator_XML otherVad = new Validator_XML(p045);
                otherVad.validStarted += new ValidStartedEventHandler(onValidStarted);
                otherVad.validError += new ValidErrorEventHandler(onValidError);
                otherVad.validErrorCollect += new ValidErrorCollect(onValidErrorCollect);
                otherVad.validEnded += new ValidEndedEventHandler(onValidEnded);
                otherVad.Valid();

            }
        }
        /// <summary>
        /// Runs the same two passes for one file; indx must be a valid index into the list given to
        /// the constructor, or the list indexer throws.
        /// </summary>
        public void Valid(int indx)
        {
            Validator_XMLSeq seqVad = new Validator_XMLSeq(m_File045s[indx]);
            seqVad.validStarted += new ValidStartedEventHandler(onValidStarted);
            seqVad.validErrorCollect += new ValidErrorCollect(onValidErrorCollect);
            seqVad.validEnded += new ValidEndedEventHandler(onValidEnded);
            seqVad.Valid();

            Validator_XML otherVad = new Validator_XML(m_File045s[indx]);
            otherVad.validStarted += new ValidStartedEventHandler(onValidStarted);
            otherVad.validError += new ValidErrorEventHandler(onValidError);
            otherVad.validErrorCollect += new ValidErrorCollect(onValidErrorCollect);
            otherVad.validEnded += new ValidEndedEventHandler(onValidEnded);
            otherVad.Valid();            
        }
        #endregion

        #region ㄆEventHandlertk玻ボㄓΘ匡

        #region onValidStarted
        /// <summary>
        /// Logs the text, then forwards the original sender and args, so subscribers see the
        /// individual validator as the sender.
        /// </summary>
        private void onValidStarted(object sender, Args_ValidEvent args)
        {
            m_LogIn.AppendLine(args.m_Message);
            if (validStarted != null)
                validStarted(sender, args);
        }
        #endregion

        #region onValidEnded
        private void onValidEnded(object sender, Args_ValidEvent args)
        {
            m_LogIn.AppendLine(args.m_Message + "結束" + Environment.NewLine);
            if (validEnded != null)
                validEnded(sender, args);
        }
        #endregion

        public bool ValidResult
        {
            get
            {
                return validResult;
            }
        }

        #region  onValidError
        /// <summary>
        /// Unlike onValidErrorCollect, this handler logs the text and forwards the event as well as
        /// failing the result.
        /// </summary>
        private void onValidError(object sender, Args_ValidEvent args)
        {
            m_LogIn.AppendLine(args.m_Message);
            validResult = false;

            if (validError != null)
                validError(sender, args);
        }
        #endregion

        #region 硲dgァ唐氮哨
        /// <summary>
        /// Stores the message and fails the result, but writes nothing to m_LogIn and raises no
        /// event to subscribers.
        /// </summary>
        private void onValidErrorCollect(DalvaTec.Service.UserMessage MegGroup)
        {
            this.MegCollect.Add(MegGroup);
            validResult = false;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Payload for the started, ended and error events; the handlers log m_Message.
    /// </summary>
    public class Args_ValidEvent : EventArgs
    {
        public string m_Message { get; set; }

        public Args_ValidEvent(string arg)
        {
            m_Message = arg;
        }
        public bool isResumeNext = false;
    }
}
