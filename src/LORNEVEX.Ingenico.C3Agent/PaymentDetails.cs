/*
 * Four plain result classes with public get/set properties and no logic; each shares StrError,
 * ReponseCode and C3Error, and none sets defaults, so strings start null and Amount starts at 0.
 */
namespace LORNEVEX.Ingenico
{
    /// <summary>
    /// Adds Amount, CurrencyCode, DateTrns and HeureTrns to the shared fields, so it carries the
    /// most data of the four classes.
    /// </summary>
    public class PaymentDetails
    {
        public string StrError
        {
            get;
            set;
        }
        /// <summary>
        /// Stored as a double, so amounts are binary floating point values rather than exact
        /// decimals.
        /// </summary>
        public double Amount
        {
            get;
            set;
        }
        public string CurrencyCode
        {
            get;
            set;
        }

        public string ReponseCode
        {
            get;
            set;
        }

        public string C3Error
        {
            get;
            set;
        }
        /// <summary>
        /// DateTrns and HeureTrns are plain strings, with no parsing or format check.
        /// </summary>
        public string DateTrns
        {
            get;
            set;
        }
        public string HeureTrns
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Has the same members as InitDetails; only the type name differs.
    /// </summary>
    public class AutoTestDetails
    {
        public string StrError
        {
            get;
            set;
        }
        public double Amount
        {
            get;
            set;
        }

        public string ReponseCode
        {
            get;
            set;
        }

        public string C3Error
        {
            get;
            set;
        }
    }
    public class InitDetails
    {
        public string StrError
        {
            get;
            set;
        }
        public double Amount
        {
            get;
            set;
        }
       
        public string ReponseCode
        {
            get;
            set;
        }

        public string C3Error
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Has no Amount; instead it carries TicketAvailable, Iso2 and MerchantTicket as strings.
    /// </summary>
    public class C3VersionDetails
    {
        public string StrError
        {
            get;
            set;
        }


        public string ReponseCode
        {
            get;
            set;
        }

        public string C3Error
        {
            get;
            set;
        }
        public string TicketAvailable
        {
            get;
            set;
        }
        public string Iso2
        {
            get;
            set;
        }
        public string MerchantTicket
        {
            get;
            set;
        }
    }
}
