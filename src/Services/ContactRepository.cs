/*
 * Stores the user's contacts in a per-user SQLite file through synchronous sqlite-net calls. The
 * stored contacts are returned between two fixed entries that are built in memory and never saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Patriot.Models.Contacts;
using SQLite;
using Patriot.Services;
using System.IO;
using Patriot.ResultHelpers;
using Patriot.Resources;

namespace Patriot.Services
{
    public class ContactRepository
    {
        private SQLiteConnection _database;

        private IAuthService _authService;

        public ContactRepository(IAuthService authService)
        {
            _authService = authService;

            if (_database is null)
            {
                // The file name starts with the current username, so the auth service must have
                // its credentials loaded first; a null username gives just _contacts.db.
                var databasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _authService.Username + "_contacts.db");
                _database = new SQLiteConnection(databasePath, true);
            }
            _database.CreateTable<Contact>();
        }

        public void AddContact(Contact contact)
        {
            _database.Insert(contact);
        }

        public void EditContact(Contact contact)
        {
            _database.Update(contact);
        }

        public Contact GetContact(int id)
        {
            // Returns null when no row has that ID.
            return _database.Table<Contact>().FirstOrDefault(x => x.ID == id);
        }

        public List<Contact> GetContacts()
        {
            // The result holds the fixed emergency entry, then the stored contacts sorted by Name,
            // then the share entry: stored Bob and Anna give emergency, Anna, Bob, share.
            var contacts = new List<Contact>(){
                new Contact(){ Name = Strings.LabelEmergencyNumber, Number = "112", IsFixed = true },
            };

            var dbContacts = _database.Table<Contact>().OrderBy(x => x.Name).ToList();
            contacts.AddRange(dbContacts);

            contacts.Add(new Contact() { Name = Strings.LabelShare, Number = Strings.LabelSLM, IsFixed = true, IsShare = true });
            return contacts;
        }

        public void DeleteContact(int id)
        {
            _database.Table<Contact>().Delete(x => x.ID == id);
        }

    }
}
