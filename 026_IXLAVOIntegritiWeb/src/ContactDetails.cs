/*
 * Holds eleven string contact fields, from company and contact name through postal address, email,
 * website and two phone numbers; the empty constructor leaves every field null until it is set.
 */
namespace IXLAVO.Integriti.Web
{
    public class ContactDetails
    {
        public ContactDetails()
        {
        }

        public string CompanyName { get; set; }

        public string ContactName { get; set; }

        public string Address { get; set; }

        public string Suburb { get; set; }

        public string State { get; set; }

        public string PostCode { get; set; }

        public string Country { get; set; }

        public string EmailAddress { get; set; }

        public string WebsiteURL { get; set; }

        public string BusinessHoursPhone { get; set; }

        public string AfterHoursPhone { get; set; }
    }
}
