/*
 * Stores a phone contact as a row in the SQLite "Contact" table, with ID kept in the
 * auto-incremented "_id" column. Properties marked Ignore are computed for display and not stored:
 * fixed contacts are hidden, and the icon name comes from ImageFetchHelper.
 */
using Patriot.Helpers;
using SQLite;

namespace Patriot.Models.Contacts
{
    [Table("Contact")]
    public class Contact
    {
        [PrimaryKey, AutoIncrement, Column("_id")]
        public int ID { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public bool IsFixed { get; set; }

        public bool IsShare { get; set; }

        [Ignore]
        public bool IsVisible => !IsFixed;

        [Ignore]
        public string ImageString
        {
            get
            {
                return ImageFetchHelper.GetContactImage(IsShare, IsFixed);
            }
        }

        [Ignore]
        public string FirstSymbol
        {
            get
            {
                // Gives the first character of Name, or an empty string when Name is null or empty.
                return string.IsNullOrEmpty(Name) ? string.Empty : Name.Substring(0, 1);
            }
        }
    }
}
