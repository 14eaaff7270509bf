/*
 * Wraps the C3 agent client interface in a class that runs each terminal operation on its own
 * thread and reports outcomes through events. Open must be called first. It builds the callbacks
 * object from the Display, SalesConfirmation, Security and GetString handlers, loads parameters
 * from a properties file or from built-in defaults, and creates the interface. Every later call
 * uses that interface together with the stored TPV number. Public methods such as Payment, Credit,
 * Cancel, Init or AutoTest return at once after starting a foreground thread, and that thread
 * calls the matching process method, checks the response and raises the matching result event.
 * SendKey passes terminal key presses to the same callbacks object.
 */
using System;
using System.Threading;
using C3Agent.Interface.C3net;
using C3Agent.Interface;
using System.IO;

namespace LORNEVEX.Ingenico
{
    /// <summary>
    /// Each call to Open replaces the callbacks, parameters and interface, and every operation
    /// started after that uses the new ones.
    /// </summary>
    public class C3AgentApi
    {
        #region Delegates

        /// <summary>
        /// Handlers of this type receive the text for the terminal display plus a DisplayOptions
        /// value that tells how the display waits.
        /// </summary>
        public delegate void DelegateDisplay(string posDisplay, DisplayOptions displayOptions);
        /// <summary>
        /// Returns the key that ended the input and hands the entered text back through the out
        /// parameter.
        /// </summary>
        public delegate KeyCodes DelegateGetSring(string posDisplay, DisplayOptions displayOptions, out string str);
        /// <summary>
        /// Handlers return the key chosen in answer to the sales confirmation request.
        /// </summary>
        public delegate KeyCodes DelegateSalesConfirmation();
        public delegate void DelegateAutoTestResult(AutoTestDetails details);
        public delegate void DelegateInit(InitDetails details);
        public delegate void DelegateC3Version(C3VersionDetails details);
        public delegate KeyCodes DelegateSecurity();
        /// <summary>
        /// The two ticket strings are empty on every error outcome raised by this class; only a
        /// successful operation passes the response's customer and merchant tickets.
        /// </summary>
        public delegate void DelegatePaymentResult(PaymentStatus status, PaymentDetails details, string customerTicket, string merchantTicket);
        public delegate void DelegateCreditResult(PaymentStatus status, PaymentDetails details, string customerTicket, string merchantTicket);
        public delegate void DelegateCancelResult(PaymentStatus status, PaymentDetails details, string customerTicket, string merchantTicket);
        /// <summary>
        /// PingAxis, TicketReprint and LocalDownload all carry their results in InitDetails, so
        /// their handlers share one details type with InitResult.
        /// </summary>
        public delegate void DelegatePingAxis(InitDetails details);
        public delegate void DelegateTicketReprint(InitDetails details);
        public delegate void DelegateLocalDownload(InitDetails details);
        #endregion

        #region Public Events

        /// <summary>
        /// Open reads the current invocation lists of Display, GetString, SalesConfirmation and
        /// Security and passes them to C3Callbacks; because delegates are immutable, handlers added
        /// or removed after Open are not seen by those callbacks.
        /// </summary>
        public event DelegateDisplay Display;
        public event DelegateGetSring GetString;
        public event DelegateSalesConfirmation SalesConfirmation;
        public event DelegateSecurity Security;
        /// <summary>
        /// Result events are raised on the worker thread that ran the operation, not on the thread
        /// that called the public method.
        /// </summary>
        public event DelegatePaymentResult PaymentResult;
        public event DelegateAutoTestResult AutoTestResult;
        public event DelegateC3Version C3VersionResult;
        public event DelegateInit InitResult;
        public event DelegatePingAxis PingAxisResult;
        public event DelegateCreditResult CreditResult;
        public event DelegateCancelResult CancelResult;
        public event DelegateTicketReprint TicketReprintResult;
        public event DelegateLocalDownload LocalDownloadResult;

        #endregion

        #region Enums

        /// <summary>
        /// Options d'affichage de la peinture
        /// </summary>
        public enum DisplayOptions
        {
            /// <summary>
            /// Attente de l'appui sur une touche
            /// </summary>
            WAIT_KEY = 1,

            /// <summary>
            /// Attente d'1 seconde. Pas d'attente d'appui sur une touche
            /// </summary>
            WAIT_1SEC = 2,

            /// <summary>
            /// Attente et gestion des numériques
            /// </summary>
            WAIT_NUM = 136,

            /// <summary>
            /// Attente du bouton "Valider". Utilisé pour les affichages classiques
            /// </summary>
            WAIT_VAL = 129,

            /// <summary>
            /// Attente du bouton "Valider". Utilisé pour les Affichages 1,2 et 3.
            /// </summary>
            WAIT_VAL_ANN = 131,

            /// <summary>
            /// Attente du bouton "Corriger". Utilisé pour les affichages Classiques
            /// </summary>
            WAIT_COR = 132,

            /// <summary>
            /// Attente du bouton "Annuler". Utilisé pour les affichages classiques
            /// </summary>
            WAIT_ANN = 130,

            /// <summary>
            /// Attente de la saisie en mode concaténation
            /// </summary>
            WAIT_STRING = 153,

            /// <summary>
            /// Interuption de l'attente de touche par l'arrivée de l'état
            /// </summary>
            BREAKABLE = 194,

            /// <summary>
            /// Attente et gestion des boutons valide/annule/corrige
            /// </summary>
            WAIT_VAL_ANN_COR = 135,

            /// <summary>
            /// Attente de l'appui sur une touche pas d'affichage
            /// </summary>
            WAIT_NONE = 0
        }

        /// <summary>
        /// Code des boutons physiques de terminal
        /// </summary>
        public enum KeyCodes
        {
            ANN = 65,
            COR = 69,
            VAL = 18,
            NUMERIC_0 = 48,
            NUMERIC_1 = 49,
            NUMERIC_2 = 50,
            NUMERIC_3 = 51,
            NUMERIC_4 = 52,
            NUMERIC_5 = 53,
            NUMERIC_6 = 54,
            NUMERIC_7 = 55,
            NUMERIC_8 = 56,
            NUMERIC_9 = 57
        }

        /// <summary>
        /// Statut de paiement
        /// </summary>
        public enum PaymentStatus
        {
            /// <summary>
            /// Success is reported only when the response exists and its C3ErrorInt is zero; a null
            /// response and any nonzero error both give Error.
            /// </summary>
            Success = 0,
            Error = 1
        }

        #endregion


        /// <summary>
        /// Numéro du TPV
        /// </summary>
        private string tpvNumber;

        /// <summary>
        /// Paramétres de l'Api C3
        /// </summary>
        private C3ApiParams c3ApiParams;

        /// <summary>
        /// Interface de l'Api C3
        /// </summary>
        private C3ApiInterface c3ApiInterface;

        /// <summary>
        /// Callbacks de l'Api C3
        /// </summary>
        private C3Callbacks c3Callbacks;

        /// <summary>
        /// For merchant Keypad
        /// </summary>
        MerchantKeypadC3 merchantKeypadC3;
        /// <summary>
        /// Must run before any other method: it sets tpvNumber and c3ApiInterface, which every
        /// worker thread reads, and c3Callbacks, which SendKey uses.
        /// </summary>
        public void Open(string tpvNumber)
        {
            this.tpvNumber = tpvNumber;

            c3Callbacks = new C3Callbacks(Display, SalesConfirmation, Security, GetString);

            // The name is relative, so FileInfo resolves it against the process's current
            // directory; starting the program from another directory falls back to the defaults
            // below.
            string c3ParamsFileName = "c3agent-example.properties";

                FileInfo c3ParamsFile = new FileInfo(c3ParamsFileName);

                if (c3ParamsFile.Exists)
                {
                    Console.WriteLine("fileconfig");
                    // c3ParamsFile.Name is the bare file name without its directory, the same
                    // relative name checked above.
                    c3ApiParams = new C3ApiParams(c3ParamsFile.Name);
                }
                else
                {
                    // Without the file, parameters come from code: a local agent address, the ALL
                    // logging level and a device waiting timeout of 3000.
                    c3ApiParams = new C3ApiParams();
                    c3ApiParams.C3netAddress = "localhost:9518";
                    c3ApiParams.Log4netLevel = Constants.Log4netLevels.ALL;
                    c3ApiParams.WaitingForDeviceTimeout = 3000;
                }

            // Created last because it needs both the callbacks and whichever parameters were
            // chosen above.
            c3ApiInterface = new C3ApiInterfaceNet(c3Callbacks, c3ApiParams);
            Console.WriteLine(c3ApiParams.WaitingForDeviceTimeout);
            Console.WriteLine("ok");
            
        }

        /// <summary>
        /// Returns immediately; the outcome arrives only through AutoTestResult, and only when the
        /// test succeeds.
        /// </summary>
        public void AutoTest()
        {
            var newThread = new Thread(ThreadAutoTest);
            // A foreground thread keeps the process alive until the terminal call returns, so an
            // operation in progress is not cut off when the main thread ends.
            newThread.IsBackground = false;
            newThread.Start();
        }


        private void ThreadAutoTest()
        {
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3AutoTest(tpvNumber);

            // On a null response or a nonzero error this method returns without raising any event
            // or writing anything to the console.
            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0))
            {
                return;
            }

            // The response amount is a string of minor units; dividing by 100.0 gives the decimal
            // value, so "1250" becomes 12.5.
            AutoTestResult(new AutoTestDetails
            {
                StrError = c3Rspn.StrError,
                Amount = Double.Parse(c3Rspn.Amount) / 100.0,
                ReponseCode = c3Rspn.ResponseCode,
                C3Error = c3Rspn.C3Error,
            });

             // Runs only after every AutoTestResult handler has returned, because the event is
             // invoked synchronously on this thread.
             Console.WriteLine("C3RSPN : " + c3Rspn.ToString());

        }

        public void Init()
        {
            // Like every public operation here, each call starts a new thread, so two quick calls
            // run side by side against the same interface.
            var newThread = new Thread(ThreadInit);
            newThread.IsBackground = false;
            newThread.Start();
        }

        private void ThreadInit()
        {
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3Init(tpvNumber);

            // Init adds a check beyond the error code: UserData1 and UserData2 must compare equal,
            // otherwise the response is treated as failed and only logged.
            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0) || (c3Rspn.UserData1 != c3Rspn.UserData2))
            {
                if (c3Rspn == null)
                {
                    Console.WriteLine("ADM_INIT : C3ApiC3RspnExt is Null");
                    return;
                }
                else
                {
                    // Quoting the two user data values makes empty values and surrounding spaces
                    // visible in the log line.
                    Console.WriteLine(string.Format("ADM_INIT : StrError = {0} UserData1 = \"{1}\" UserData2 = \"{2}\"", c3Rspn.StrError, c3Rspn.UserData1, c3Rspn.UserData2));

                    return;
                }
            }

            // InitResult fires only when all three checks above pass.
            InitResult(new InitDetails
            {
                StrError = c3Rspn.StrError,
                Amount = Double.Parse(c3Rspn.Amount) / 100.0,
                ReponseCode = c3Rspn.ResponseCode,
                C3Error = c3Rspn.C3Error,
            });

            Console.WriteLine("C3RSPN : " + c3Rspn.ToString());
        }

         public void Payment(double amount)
        {
            // The double is boxed into the object argument of Thread.Start and unboxed again as
            // double by ThreadPayment.
            var newThread = new Thread(ThreadPayment);
            newThread.IsBackground = false;
            newThread.Start(amount);
        }

        private void ThreadPayment(Object value)
        {
            // Converts to minor units. Convert.ToInt32 rounds to the nearest integer instead of
            // truncating: 19.99 * 100 is 1998.9999999999998 in double arithmetic and becomes 1999,
            // not 1998. Amounts above about 21,474,836.47 exceed Int32 and make the conversion
            // throw.
            int amount = Convert.ToInt32((((double)value) * 100));
            
            // Empty strings and the fixed strings "978", "USRDATA1" and "USRDATA2" are passed on
            // every debit; only tpvNumber and the amount change between calls.
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3Debit(tpvNumber, "", amount, "978", "", "USRDATA1", "USRDATA2");

            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0))
            {
                if (c3Rspn == null)
                {
                    // With no response there is nothing to copy, so an empty PaymentDetails is
                    // sent with the Error status and empty tickets.
                    PaymentResult(PaymentStatus.Error, new PaymentDetails(), "", "");
                    return;
                }

                // A response with a nonzero error still has its details forwarded, but both
                // tickets are replaced by empty strings.
                PaymentResult(PaymentStatus.Error, new PaymentDetails
                {
                    StrError = c3Rspn.StrError,
                    Amount = Double.Parse(c3Rspn.Amount) / 100.0,
                    CurrencyCode = c3Rspn.CurrencyCode,
                    ReponseCode = c3Rspn.ResponseCode,
                    C3Error = c3Rspn.C3Error,
                    DateTrns = c3Rspn.DateTrns,
                    HeureTrns = c3Rspn.HeureTrns
                }, "", "");
            
            } else {

                // Only this branch forwards the customer and merchant tickets from the response.
                PaymentResult(PaymentStatus.Success, new PaymentDetails
                {
                    StrError = c3Rspn.StrError,
                    Amount = Double.Parse(c3Rspn.Amount) / 100.0,
                    CurrencyCode = c3Rspn.CurrencyCode,
                    ReponseCode = c3Rspn.ResponseCode,
                    C3Error = c3Rspn.C3Error,
                    DateTrns = c3Rspn.DateTrns,
                    HeureTrns = c3Rspn.HeureTrns
                }, c3Rspn.CustomerTicket, c3Rspn.MerchantTicket);
            }         
        }


        /// <summary>
        /// Same threading and amount handling as Payment, but the worker calls processC3Refund and
        /// reports through CreditResult.
        /// </summary>
        public void Credit(double amount) {
            var newThread = new Thread(ThreadCredit);
            newThread.IsBackground = false;
            newThread.Start(amount);
        }

        private void ThreadCredit(Object value) {

            // Same rounding conversion to minor units as ThreadPayment, with the same Int32 limit.
            int amount = Convert.ToInt32((((double)value) * 100));
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3Refund(tpvNumber, "", amount, "978", "", "USRDATA1", "USRDATA2");

            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0))
            {
                if (c3Rspn == null)
                {
                    // A null response gives an empty CreditResult details object and empty
                    // tickets, as in the payment path.
                    CreditResult(PaymentStatus.Error, new PaymentDetails(), "", "");
                    return;
                }

                CreditResult(PaymentStatus.Error, new PaymentDetails
                {
                    StrError = c3Rspn.StrError,
                    Amount = Double.Parse(c3Rspn.Amount) / 100.0,
                    CurrencyCode = c3Rspn.CurrencyCode,
                    ReponseCode = c3Rspn.ResponseCode,
                    C3Error = c3Rspn.C3Error,
                    DateTrns = c3Rspn.DateTrns,
                    HeureTrns = c3Rspn.HeureTrns
                }, "", "");
            }
            else
            {
                CreditResult(PaymentStatus.Success, new PaymentDetails
                {
                    StrError = c3Rspn.StrError,
                    Amount = Double.Parse(c3Rspn.Amount) / 100.0,
                    CurrencyCode = c3Rspn.CurrencyCode,
                    ReponseCode = c3Rspn.ResponseCode,
                    C3Error = c3Rspn.C3Error,
                    DateTrns = c3Rspn.DateTrns,
                    HeureTrns = c3Rspn.HeureTrns
                }, c3Rspn.CustomerTicket, c3Rspn.MerchantTicket);
            }
        }

        /// <summary>
        /// Mirrors Payment and Credit; the worker calls processC3Cancellation with the amount and
        /// the same fixed arguments and reports through CancelResult.
        /// </summary>
        public void Cancel(double amount)
        {
            var newThread = new Thread(ThreadCancel);
            newThread.IsBackground = false;

            newThread.Start(amount);
        }

        private void ThreadCancel(Object value)
        {

            int amount = Convert.ToInt32((((double)value) * 100));
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3Cancellation(tpvNumber, "", amount, "978", "", "USRDATA1", "USRDATA2");

            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0))
            {
                if (c3Rspn == null)
                {
                    CancelResult(PaymentStatus.Error, new PaymentDetails(), "", "");
                    return;
                }

                CancelResult(PaymentStatus.Error, new PaymentDetails
                {
                    StrError = c3Rspn.StrError,
                    Amount = Double.Parse(c3Rspn.Amount) / 100.0,
                    CurrencyCode = c3Rspn.CurrencyCode,
                    ReponseCode = c3Rspn.ResponseCode,
                    C3Error = c3Rspn.C3Error,
                    DateTrns = c3Rspn.DateTrns,
                    HeureTrns = c3Rspn.HeureTrns
                }, "", "");
            }
            else
            {
                CancelResult(PaymentStatus.Success, new PaymentDetails
                {
                    StrError = c3Rspn.StrError,
                    Amount = Double.Parse(c3Rspn.Amount) / 100.0,
                    CurrencyCode = c3Rspn.CurrencyCode,
                    ReponseCode = c3Rspn.ResponseCode,
                    C3Error = c3Rspn.C3Error,
                    DateTrns = c3Rspn.DateTrns,
                    HeureTrns = c3Rspn.HeureTrns
                }, c3Rspn.CustomerTicket, c3Rspn.MerchantTicket);
            }
        }

        /// <summary>
        /// The outcome arrives through C3VersionResult; failures are only written to the console.
        /// </summary>
        public void GetC3Version()
        {
            var newThread = new Thread(ThreadC3Version);
            newThread.IsBackground = false;
            newThread.Start();
        }

        private void ThreadC3Version()
        {
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3Version(tpvNumber);

            // Besides a zero error code, a version response counts as valid only if
            // IsTicketAvailable is true and MerchantTicket is not the empty string.
            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0) || !c3Rspn.IsTicketAvailable || (c3Rspn.MerchantTicket == ""))
            {
                if (c3Rspn == null)
                {
                    Console.WriteLine("ADM_C3_VERSION : C3ApiC3RspnExt is Null");
                    return;
                }
                else
                {
                    Console.WriteLine(string.Format("ADM_C3_VERSION : StrError = {0} IsTicketAvailable = {1} MerchantTicket = {2}", c3Rspn.StrError, c3Rspn.IsTicketAvailable, c3Rspn.MerchantTicket));

                    return;
                }
            }

            // Amount is not copied here; the details carry the ticket fields and Iso2 instead.
            C3VersionResult(new C3VersionDetails
            {
                StrError = c3Rspn.StrError,
                ReponseCode = c3Rspn.ResponseCode,
                C3Error = c3Rspn.C3Error,
                TicketAvailable = c3Rspn.TicketAvailable,
                Iso2 = c3Rspn.Iso2,
                MerchantTicket = c3Rspn.MerchantTicket

            });
        }

        /// <summary>
        /// Uses processC3VersionExt but raises the same C3VersionResult event as GetC3Version, so a
        /// handler cannot tell from the event which of the two produced it.
        /// </summary>
        public void GetC3VersionExt()
        {
            var newThread = new Thread(ThreadC3VersionExt);
            newThread.IsBackground = false;
            newThread.Start();
        }

        private void ThreadC3VersionExt()
        {
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3VersionExt(tpvNumber);

            // Applies the same four checks as ThreadC3Version, with its own log prefix.
            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0) || !c3Rspn.IsTicketAvailable || (c3Rspn.MerchantTicket == ""))
            {
                if (c3Rspn == null)
                {
                    Console.WriteLine("ADM_C3_VERSION_EXT : C3ApiC3RspnExt is Null");
                    return;
                }
                else
                {
                    Console.WriteLine(string.Format("ADM_C3_VERSION_EXT : StrError = {0} IsTicketAvailable = {1} MerchantTicket = {2}", c3Rspn.StrError, c3Rspn.IsTicketAvailable, c3Rspn.MerchantTicket));

                    return;
                }
            }

            C3VersionResult(new C3VersionDetails
            {
                StrError = c3Rspn.StrError,
                ReponseCode = c3Rspn.ResponseCode,
                C3Error = c3Rspn.C3Error,
                TicketAvailable = c3Rspn.TicketAvailable,
                Iso2 = c3Rspn.Iso2,
                MerchantTicket = c3Rspn.MerchantTicket
            });
        }

        public void PingAxis()
        {
            var newThread = new Thread(ThreadPingAxis);
            newThread.IsBackground = false;
            newThread.Start();
        }

        /// <summary>
        /// On failure only a console line is written; PingAxisResult is raised just for a non-null
        /// response with a zero error code.
        /// </summary>
        private void ThreadPingAxis()
        {
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3PingAxis(tpvNumber);

            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0))
            {
                if (c3Rspn == null)
                {
                    Console.WriteLine("ADM_PINGAXIS : C3ApiC3RspnExt is Null");
                    return;
                }
                else
                {
                    Console.WriteLine("ADM_PINGAXIS : StrError = " + c3Rspn.StrError);

                    return;
                }
            }

            // Amount is not set here, so InitDetails keeps its default for that property.
            PingAxisResult(new InitDetails
            {
                StrError = c3Rspn.StrError,        
                ReponseCode = c3Rspn.ResponseCode,
                C3Error = c3Rspn.C3Error,
            });

            Console.WriteLine("C3RSPN : " + c3Rspn.ToString());
        }

        public void TicketReprint()
        {
            var newThread = new Thread(ThreadTicketReprint);
            newThread.IsBackground = false;
            newThread.Start();
        }

        /// <summary>
        /// Unlike ThreadInit, ThreadPingAxis and ThreadLocalDownload, this method writes no console
        /// line on success.
        /// </summary>
        private void ThreadTicketReprint()
        {
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3TicketReprint(tpvNumber);

            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0))
            {
                if (c3Rspn == null)
                {
                    Console.WriteLine("ADM_TICKETREPRINT : C3ApiC3RspnExt is Null");
                    return;
                }
                else
                {
                    Console.WriteLine("ADM_TICKETREPRINT : StrError = " + c3Rspn.StrError);

                    return;
                }
            }

            // Amount is left unset, as in the ping result.
            TicketReprintResult(new InitDetails
            {
                StrError = c3Rspn.StrError,
                ReponseCode = c3Rspn.ResponseCode,
                C3Error = c3Rspn.C3Error,
            });
        }

        public void LocalDownload()
        {
            var newThread = new Thread(ThreadLocalDownload);
            newThread.IsBackground = false;
            newThread.Start();
        }

        /// <summary>
        /// Follows the same null and error handling as ThreadTicketReprint, logging under its own
        /// prefix.
        /// </summary>
        private void ThreadLocalDownload()
        {
            C3ApiC3RspnExt c3Rspn = c3ApiInterface.processC3LocalDownload(tpvNumber);

            if ((c3Rspn == null) || (c3Rspn.C3ErrorInt != 0))
            {
                if (c3Rspn == null)
                {
                    Console.WriteLine("ADM_LOCALDOWNLOAD : C3ApiC3RspnExt is Null");
                    return;
                }
                else
                {
                    Console.WriteLine("ADM_LOCALDOWNLOAD : StrError = " + c3Rspn.StrError);

                    return;
                }
            }

            // Amount is set to 0 explicitly rather than parsed from the response.
            LocalDownloadResult(new InitDetails
            {
                StrError = c3Rspn.StrError,
                Amount = 0,
                ReponseCode = c3Rspn.ResponseCode,
                C3Error = c3Rspn.C3Error,
            });

            Console.WriteLine("C3RSPN : " + c3Rspn.ToString());
        }

        /// <summary>
        /// Forwards a key press to c3Callbacks, the same object the interface received in Open;
        /// calling it before Open finds c3Callbacks null and throws.
        /// </summary>
        public void SendKey(KeyCodes keyCode)
        {
            c3Callbacks.SetKey(Constants.KeyCodes.ANN);
            // Maps each value of this class's KeyCodes to the Constants.KeyCodes member of the
            // same name; a value outside the enum matches no case, so nothing further is sent.
            switch (keyCode)
            {
                case KeyCodes.ANN:
                    c3Callbacks.SetKey(Constants.KeyCodes.ANN);
                    break;

                case KeyCodes.COR:
                    c3Callbacks.SetKey(Constants.KeyCodes.COR);
                    break;

                case KeyCodes.VAL:
                    c3Callbacks.SetKey(Constants.KeyCodes.VAL);
                    break;

                case KeyCodes.NUMERIC_0:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_0);
                    break;

                case KeyCodes.NUMERIC_1:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_1);
                    break;

                case KeyCodes.NUMERIC_2:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_2);
                    break;

                case KeyCodes.NUMERIC_3:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_3);
                    break;

                case KeyCodes.NUMERIC_4:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_4);
                    break;

                case KeyCodes.NUMERIC_5:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_5);
                    break;

                case KeyCodes.NUMERIC_6:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_6);
                    break;

                case KeyCodes.NUMERIC_7:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_7);
                    break;

                case KeyCodes.NUMERIC_8:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_8);
                    break;

                case KeyCodes.NUMERIC_9:
                    c3Callbacks.SetKey(Constants.KeyCodes.NUMERIC_9);
                    break;
            }
        }


    }
}
