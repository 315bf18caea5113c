// Stand-in for Microsoft.WindowsMobile.PocketOutlook, the phone's Outlook store, which can't be
// had off the device. The store is an XML file: the environment variable POCKETOUTLOOK_STORE gives
// its path (default PocketOutlook.xml in the working folder). Each contact, appointment and task is
// one element (Contact, Appointment, Task) with an ItemId attribute and one attribute per property;
// dates are ISO 8601 and booleans true/false. Reading, Update() and Delete() change the file.
// ShowDialog() and the SMS compose form are plain windows standing in for the device's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class ItemId
    {
        internal readonly int Value;

        public ItemId(int id)
        {
            Value = id;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    internal static class Store
    {
        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("POCKETOUTLOOK_STORE") ?? "PocketOutlook.xml"; }
        }

        internal static XDocument Load()
        {
            return File.Exists(FilePath) ? XDocument.Load(FilePath) : new XDocument(new XElement("PocketOutlook"));
        }

        internal static void Save(XDocument store)
        {
            store.Save(FilePath);
        }

        internal static XElement Find(XDocument store, string kind, int id)
        {
            XElement element = store.Root.Elements(kind).FirstOrDefault(e => (int)e.Attribute("ItemId") == id);
            if (element == null)
                throw new InvalidOperationException(kind + " " + id + " is not in the store");
            return element;
        }
    }

    /// <summary>A detached copy of one store element; Update writes it back.</summary>
    public abstract class PimItem
    {
        private readonly XElement _element;

        protected PimItem(XElement element)
        {
            _element = new XElement(element);
        }

        protected PimItem(string kind, ItemId id)
            : this(Store.Find(Store.Load(), kind, id.Value))
        {
        }

        public ItemId ItemId
        {
            get { return new ItemId((int)_element.Attribute("ItemId")); }
        }

        protected string GetText(string name)
        {
            return (string)_element.Attribute(name);
        }

        protected void SetText(string name, string value)
        {
            _element.SetAttributeValue(name, value);
        }

        protected DateTime GetDate(string name)
        {
            string value = GetText(name);
            return value == null ? DateTime.MinValue : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Unspecified);
        }

        protected void SetDate(string name, DateTime value)
        {
            SetText(name, XmlConvert.ToString(value, XmlDateTimeSerializationMode.Unspecified));
        }

        protected bool GetFlag(string name)
        {
            return GetText(name) == "true";
        }

        protected void SetFlag(string name, bool value)
        {
            SetText(name, value ? "true" : "false");
        }

        public void Update()
        {
            XDocument store = Store.Load();
            Store.Find(store, _element.Name.LocalName, ItemId.Value).ReplaceWith(new XElement(_element));
            Store.Save(store);
        }

        public void Delete()
        {
            XDocument store = Store.Load();
            Store.Find(store, _element.Name.LocalName, ItemId.Value).Remove();
            Store.Save(store);
        }

        /// <summary>Stands in for the device's item card: a window listing the item's fields.</summary>
        public DialogResult ShowDialog()
        {
            using (Form card = new Form())
            {
                TextBox fields = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
                fields.Text = string.Join(Environment.NewLine, _element.Attributes().Select(a => a.Name.LocalName + ": " + a.Value).ToArray());
                Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                card.Text = _element.Name.LocalName;
                card.ClientSize = new Size(240, 266);
                card.Controls.Add(fields);
                card.Controls.Add(ok);
                card.AcceptButton = ok;
                card.CancelButton = ok;
                card.Shown += delegate { ok.Focus(); };
                return card.ShowDialog();
            }
        }
    }

    public class PimItemCollection<T> : IEnumerable<T>
    {
        private readonly List<T> _items;

        internal PimItemCollection(IEnumerable<T> items)
        {
            _items = items.ToList();
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Folder<T>
    {
        internal Folder(IEnumerable<T> items)
        {
            Items = new PimItemCollection<T>(items);
        }

        public PimItemCollection<T> Items { get; private set; }
    }

    /// <summary>Reads the store once, when the session opens.</summary>
    public class OutlookSession : IDisposable
    {
        public OutlookSession()
        {
            XElement root = Store.Load().Root;
            Contacts = new Folder<Contact>(root.Elements("Contact").Select(e => new Contact(e)));
            Appointments = new Folder<Appointment>(root.Elements("Appointment").Select(e => new Appointment(e)));
            Tasks = new Folder<Task>(root.Elements("Task").Select(e => new Task(e)));
        }

        public Folder<Contact> Contacts { get; private set; }
        public Folder<Appointment> Appointments { get; private set; }
        public Folder<Task> Tasks { get; private set; }

        /// <summary>
        /// Dispose does nothing in this stub, unlike the library's OutlookSession, whose Dispose
        /// releases the session's connection to the Outlook store.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Contact : PimItem
    {
        internal Contact(XElement element) : base(element) { }
        public Contact(ItemId id) : base("Contact", id) { }

        public string FileAs { get { return GetText("FileAs"); } set { SetText("FileAs", value); } }
        public string FirstName { get { return GetText("FirstName"); } set { SetText("FirstName", value); } }
        public string MiddleName { get { return GetText("MiddleName"); } set { SetText("MiddleName", value); } }
        public string LastName { get { return GetText("LastName"); } set { SetText("LastName", value); } }
        public string CompanyName { get { return GetText("CompanyName"); } set { SetText("CompanyName", value); } }
        public string CarTelephoneNumber { get { return GetText("CarTelephoneNumber"); } set { SetText("CarTelephoneNumber", value); } }
        public string HomeTelephoneNumber { get { return GetText("HomeTelephoneNumber"); } set { SetText("HomeTelephoneNumber", value); } }
        public string Home2TelephoneNumber { get { return GetText("Home2TelephoneNumber"); } set { SetText("Home2TelephoneNumber", value); } }
        public string HomeFaxNumber { get { return GetText("HomeFaxNumber"); } set { SetText("HomeFaxNumber", value); } }
        public string MobileTelephoneNumber { get { return GetText("MobileTelephoneNumber"); } set { SetText("MobileTelephoneNumber", value); } }
        public string PagerNumber { get { return GetText("PagerNumber"); } set { SetText("PagerNumber", value); } }
        public string BusinessTelephoneNumber { get { return GetText("BusinessTelephoneNumber"); } set { SetText("BusinessTelephoneNumber", value); } }
        public string Business2TelephoneNumber { get { return GetText("Business2TelephoneNumber"); } set { SetText("Business2TelephoneNumber", value); } }
        public string BusinessFaxNumber { get { return GetText("BusinessFaxNumber"); } set { SetText("BusinessFaxNumber", value); } }
        public string Email1Address { get { return GetText("Email1Address"); } set { SetText("Email1Address", value); } }
        public string Email2Address { get { return GetText("Email2Address"); } set { SetText("Email2Address", value); } }
        public string Email3Address { get { return GetText("Email3Address"); } set { SetText("Email3Address", value); } }
        public string Body { get { return GetText("Body"); } set { SetText("Body", value); } }
        public DateTime Birthday { get { return GetDate("Birthday"); } set { SetDate("Birthday", value); } }

        /// <summary>The Picture attribute holds the image file's bytes in base64.</summary>
        public Bitmap Picture
        {
            get
            {
                string data = GetText("Picture");
                return data == null ? null : new Bitmap(new MemoryStream(System.Convert.FromBase64String(data)));
            }
        }
    }

    public class Appointment : PimItem
    {
        internal Appointment(XElement element) : base(element) { }
        public Appointment(ItemId id) : base("Appointment", id) { }

        /// <summary>
        /// These Appointment properties are read-only in this stub, whereas the library also lets
        /// Subject, Body, Location, Start and End be set. Here an appointment can only be read,
        /// shown or deleted.
        /// </summary>
        public string Subject { get { return GetText("Subject"); } }
        public string Body { get { return GetText("Body"); } }
        public string Categories { get { return GetText("Categories"); } }
        public string Location { get { return GetText("Location"); } }
        public DateTime Start { get { return GetDate("Start"); } }
        public DateTime End { get { return GetDate("End"); } }
        public bool AllDayEvent { get { return GetFlag("AllDayEvent"); } }
        public bool IsRecurring { get { return GetFlag("IsRecurring"); } }
    }

    public class Task : PimItem
    {
        internal Task(XElement element) : base(element) { }
        public Task(ItemId id) : base("Task", id) { }

        /// <summary>
        /// These Task properties are read-only in this stub, whereas the library also lets Subject,
        /// DueDate and Complete be set.
        /// </summary>
        public string Subject { get { return GetText("Subject"); } }
        public string Body { get { return GetText("Body"); } }
        public string Categories { get { return GetText("Categories"); } }
        public DateTime DueDate { get { return GetDate("DueDate"); } }
        public DateTime DateCompleted { get { return GetDate("DateCompleted"); } }
        public bool Complete { get { return GetFlag("Complete"); } }
    }

    public class SmsMessage
    {
        public string Body { get; set; }
        public bool RequestDeliveryReport { get; set; }
    }

    /// <summary>Stands in for the device's messaging program: a window showing the message to send.</summary>
    public static class MessagingApplication
    {
        public static void DisplayComposeForm(SmsMessage message)
        {
            Form compose = new Form { Text = "New text message", ClientSize = new Size(240, 266) };
            compose.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Text = message.Body });
            compose.Show();
        }
    }
}
