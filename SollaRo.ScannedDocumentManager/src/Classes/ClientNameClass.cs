/*
 * Plain holder for a client's name in four string fields set by the constructor. All fields can be
 * reassigned later, and none raise change notifications.
 */
namespace SollaRo.ScannedDocumentManager.Classes
{
    public class ClientNameClass
    {
        public ClientNameClass(string name, string firstName, string lastName, string otherName)
        {
            Name = name;
            FirstName = firstName;
            LastName = lastName;
            OtherName = otherName;
        }

        public string Name { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string OtherName { get; set; }
    }
}
