/*
 * Plain data holder for one contact: name, company, several telephone numbers, two email
 * addresses, an owner identifier and an external key, all as settable strings with no checks.
 */
namespace EvlaNex
{
    public class CContactZimbra
    {
        public string OwnerGuid { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string CompanyName { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Email1Address { get; set; }
        public string Email2Address { get; set; }
        public string ExternalKey { get; set; }
    }
}
