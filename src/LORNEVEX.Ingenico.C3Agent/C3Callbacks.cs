/*
 * Adapts the C3 agent's callback interface to four host-supplied delegates, converting between
 * Constants and C3AgentApi enum values in both directions. Security, sales confirmation and string
 * prompts are answered synchronously by the delegates, and any answer other than VAL is read as
 * ANN. Keypresses arrive the other way: SetKey stores a key and signals an event that keyAvailable
 * polls and getKey then reads. display also records in DisplayOptions the wait mode the last
 * message asked for.
 */
using static C3Agent.Interface.Constants;
using C3Agent.Interface;
using System;
using System.IO;

namespace LORNEVEX.Ingenico
{
    class C3Callbacks : IC3ApiCallbacks
    {
        C3AgentApi.DelegateDisplay Display;
        C3AgentApi.DelegateSalesConfirmation SalesConfirmation;
        C3AgentApi.DelegateSecurity Security;
        C3AgentApi.DelegateGetSring GetString;

        /// <summary>
        /// Auto-reset, so one successful keyAvailable poll consumes the signal from one SetKey; a
        /// second poll returns false until SetKey runs again.
        /// </summary>
        System.Threading.AutoResetEvent keyAvailableEvent = new System.Threading.AutoResetEvent(false);

        public C3Callbacks(
            C3AgentApi.DelegateDisplay display,
            C3AgentApi.DelegateSalesConfirmation salesConfirmation,
            C3AgentApi.DelegateSecurity security,
            C3AgentApi.DelegateGetSring getString)
        {
            DisplayOptions = Constants.DisplayOptions.WAIT_NONE;

            Display = display;
            SalesConfirmation = salesConfirmation;
            Security = security;
            GetString = getString;
        }

        public Constants.KeyCodes KeyCode { get; set; }
        public Constants.DisplayOptions DisplayOptions { get; set; }

        /// <summary>
        /// The key is stored before the event is set, so a caller that sees keyAvailable return
        /// true and then calls getKey reads this key; two SetKey calls before a poll leave only the
        /// second key and a single signal.
        /// </summary>
        public void SetKey(Constants.KeyCodes keyCode)
        {
            KeyCode = keyCode;
            keyAvailableEvent.Set();
        }
        public Constants.KeyCodes getKey()
        {
            return KeyCode;
        }
        public bool keyAvailable()
        {
            // A zero timeout makes this a non-blocking poll.
            return keyAvailableEvent.WaitOne(0);
        }
        /// <summary>
        /// VAL maps to VAL, while ANN or any other result maps to ANN, so only an explicit VAL
        /// validates.
        /// </summary>
        public Constants.KeyCodes getSecurity()
        {
            Constants.KeyCodes key = Constants.KeyCodes.ANN;

            switch (Security())
            {
                case C3AgentApi.KeyCodes.VAL: key = Constants.KeyCodes.VAL; break;
                case C3AgentApi.KeyCodes.ANN: key = Constants.KeyCodes.ANN; break;
                default: key = Constants.KeyCodes.ANN; break;
            }
            return key;
        }

        /// <summary>
        /// Applies the same mapping as getSecurity to the SalesConfirmation delegate's answer.
        /// </summary>
        public Constants.KeyCodes getSalesConfirmation()
        {
            Constants.KeyCodes key = Constants.KeyCodes.ANN;

            switch (SalesConfirmation())
            {
                case C3AgentApi.KeyCodes.VAL: key = Constants.KeyCodes.VAL; break;
                case C3AgentApi.KeyCodes.ANN: key = Constants.KeyCodes.ANN; break;
                default: key = Constants.KeyCodes.ANN; break;
            }
            return key;
        }

        public C3Agent.Interface.Constants.KeyCodes getString(out string str, int maxlen, string msg)
        {
            Constants.KeyCodes key = Constants.KeyCodes.ANN;
            // Assigned first so that, when no GetString delegate is set, the out parameter is
            // empty and the result is ANN.
            str = "";

            if (GetString != null)
            {
                // The prompt is shown with WAIT_STRING before input is requested.
                Display(msg, C3AgentApi.DisplayOptions.WAIT_STRING);

                switch (GetString(msg, C3AgentApi.DisplayOptions.WAIT_STRING, out str))
                {
                    case C3AgentApi.KeyCodes.VAL: key = C3Agent.Interface.Constants.KeyCodes.VAL; break;
                    case C3AgentApi.KeyCodes.ANN: key = C3Agent.Interface.Constants.KeyCodes.ANN; break;
                    default: key = Constants.KeyCodes.ANN; break;
                }
            }
            return key;
        }

        public void display(string posDisplay, Constants.DisplayOptions displayOptions)
        {
            // Reset first so that WAIT_NONE, WAIT_KEY and WAIT_1SEC messages clear any wait mode
            // left by an earlier message.
            DisplayOptions = Constants.DisplayOptions.WAIT_NONE;

            // Exceptions from the Display delegate are swallowed, so the wait handling below still
            // runs.
            try
            {
                if (Display != null)
                {
                    C3AgentApi.DisplayOptions value = C3AgentApi.DisplayOptions.WAIT_NONE;

                    switch (displayOptions)
                    {
                        case Constants.DisplayOptions.WAIT_1SEC: value = C3AgentApi.DisplayOptions.WAIT_1SEC; break;
                        case Constants.DisplayOptions.WAIT_ANN: value = C3AgentApi.DisplayOptions.WAIT_ANN; break;
                        case Constants.DisplayOptions.WAIT_COR: value = C3AgentApi.DisplayOptions.WAIT_COR; break;
                        case Constants.DisplayOptions.WAIT_KEY: value = C3AgentApi.DisplayOptions.WAIT_KEY; break;
                        case Constants.DisplayOptions.WAIT_NONE: value = C3AgentApi.DisplayOptions.WAIT_NONE; break;
                        case Constants.DisplayOptions.WAIT_NUM: value = C3AgentApi.DisplayOptions.WAIT_NUM; break;
                        case Constants.DisplayOptions.WAIT_VAL: value = C3AgentApi.DisplayOptions.WAIT_VAL; break;
                        case Constants.DisplayOptions.WAIT_VAL_ANN: value = C3AgentApi.DisplayOptions.WAIT_VAL_ANN; break;
                        case Constants.DisplayOptions.WAIT_VAL_ANN_COR: value = C3AgentApi.DisplayOptions.WAIT_VAL_ANN_COR; break;
                        case Constants.DisplayOptions.BREAKABLE: value = C3AgentApi.DisplayOptions.BREAKABLE; break;
                        default: value = C3AgentApi.DisplayOptions.WAIT_NONE; break;
                    }
                    Display(posDisplay, value);
                }
            }
            catch (Exception) { }

            // WAIT_1SEC blocks the calling thread for 1000 ms and is not recorded; every other
            // mode except WAIT_NONE and WAIT_KEY, for example WAIT_VAL_ANN, is left in
            // DisplayOptions.
            switch (displayOptions)
            {
                case Constants.DisplayOptions.WAIT_1SEC:
                    {
                        // Simulate the 1 second wait
                        System.Threading.Thread.Sleep(1000);
                    }
                    break;
                case Constants.DisplayOptions.WAIT_NONE:
                case Constants.DisplayOptions.WAIT_KEY:
                    break;
                default:
                    DisplayOptions = displayOptions;
                    break;
            }
        }

        /// <summary>
        /// Treats ticket as a file path, not receipt text, and ReadAllLines throws if the file
        /// cannot be read. Every line gets a CRLF, so lines "A" and "B" give "A\r\nB\r\n", and
        /// WriteLine adds one more line break.
        /// </summary>
        public void printTicket(string ticket)
        {
            string[] lines;
            string receipt = "";
            lines = System.IO.File.ReadAllLines(ticket);

            foreach (string line in lines)
            {
                receipt += line + "\r\n";
            }
            Console.WriteLine(receipt);
        }
    }
}
