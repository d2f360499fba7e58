// Stand-in for the client program's business objects: contacts, users, locations, technicians,
// securable operations and mail messages, with equality by key so combo boxes find bound items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BrariVan.Core.BOM
{
    /// <summary>
    /// A phone number with its extension.
    /// </summary>
    public class PhoneContact
    {
        public string Number { get; set; }

        public string Extension { get; set; }
    }

    /// <summary>
    /// A fax number.
    /// </summary>
    public class FaxContact
    {
        public string Number { get; set; }
    }

    /// <summary>
    /// An e-mail address.
    /// </summary>
    public class EmailContact
    {
        public string Address { get; set; }
    }
}

namespace BrariVan.Core.BOM.Administration
{
    using BrariVan.Core.BOM;

    /// <summary>
    /// A user of the client program (a row of tiuser).
    /// </summary>
    public class User
    {
        public int Id { get; set; }

        public string FullName { get; set; }

        public EmailContact Email { get; set; }

        public override bool Equals(object obj)
        {
            User other = obj as User;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public override string ToString()
        {
            return FullName;
        }
    }

    /// <summary>
    /// A location (a row of LOCATION), equal by id.
    /// </summary>
    public class LocationInfo
    {
        public LocationInfo() { }

        public LocationInfo(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            LocationInfo other = obj as LocationInfo;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class LocationInfoCollection : BindingList<LocationInfo> { }

    /// <summary>
    /// Named by the designer as a binding source type.
    /// </summary>
    public class LocationCollection : BindingList<LocationInfo> { }

    public class DepartmentInfoCollection : BindingList<object> { }

    public class DepartmentNumberInfoCollection : BindingList<object> { }

    /// <summary>
    /// A technician known by name, equal by name.
    /// </summary>
    public class TechnicianInfo
    {
        public TechnicianInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override bool Equals(object obj)
        {
            TechnicianInfo other = obj as TechnicianInfo;
            return other != null && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A binding list of technicians that sorts by a named property.
    /// </summary>
    public class TechnicianInfoCollection : BindingList<TechnicianInfo>
    {
        public bool SupportsSorting
        {
            get { return true; }
        }

        public void ApplySort(string propertyName, ListSortDirection direction)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(TechnicianInfo))[propertyName];
            List<TechnicianInfo> sorted = this.OrderBy(t => (property.GetValue(t) ?? string.Empty).ToString(), StringComparer.CurrentCultureIgnoreCase).ToList();
            if (direction == ListSortDirection.Descending)
            {
                sorted.Reverse();
            }

            RaiseListChangedEvents = false;
            ClearItems();
            sorted.ForEach(Add);
            RaiseListChangedEvents = true;
            ResetBindings();
        }
    }

    /// <summary>
    /// Which technicians a technician list is for.
    /// </summary>
    public static class ShowTechniciansConfiguration
    {
        public enum TechniciansArea
        {
            All,
            Training
        }
    }
}

namespace BrariVan.Core.Security
{
    /// <summary>
    /// An operation a technician can be granted, known by name.
    /// </summary>
    public class SecurableOperation
    {
        public SecurableOperation(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class SecurableOperationCollection : List<SecurableOperation> { }
}

namespace BrariVan.Core.BOM.Notification
{
    /// <summary>
    /// A mail message: recipients, subject and body.
    /// </summary>
    public class Message
    {
        private readonly MailAddressCollection _toAddresses = new MailAddressCollection();

        public MailAddressCollection ToAddresses
        {
            get { return _toAddresses; }
        }

        public string Subject { get; set; }

        public string Body { get; set; }
    }

    /// <summary>
    /// Recipients as (address, display name) pairs.
    /// </summary>
    public class MailAddressCollection : List<KeyValuePair<string, string>>
    {
        public void Add(string address, string displayName)
        {
            Add(new KeyValuePair<string, string>(address, displayName));
        }
    }
}
