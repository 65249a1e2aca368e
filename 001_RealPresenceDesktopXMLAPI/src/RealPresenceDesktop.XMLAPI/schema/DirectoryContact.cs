/*
 * Represents one directory entry as a DirectoryContact element for XmlSerializer: three
 * gab-prefixed strings, sixteen ldap-prefixed strings and an array of LdapDevice children. Every
 * scalar is a string, including ldapIsGroup and ldapGuid, so no boolean or GUID format is checked
 * on read or write. The string members are unqualified children, but the LdapDevice entries carry
 * the schema namespace, so the two kinds of child are matched differently. Nothing ties
 * ldapIsGroup to ldapGroupName or ldapGroupID; each is set on its own.
 */
using System;
using System.Xml.Serialization;
namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("DirectoryContact", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class DirectoryContact {
        /// <summary>
        /// The three gab fields sit beside the ldap ones, and one contact may fill either set, both
        /// or neither, since no member reads another.
        /// </summary>
        private string gabSystemNameField;

        private string gabipAddrField;

        private string gabe164ExtField;

        /// <summary>
        /// None of the ldap strings is trimmed or normalized on set.
        /// </summary>
        private string ldapUserNameField;

        private string ldapTitleField;

        private string ldapLocationField;

        /// <summary>
        /// The phone number is a free-form string, and no digit or format rule is applied.
        /// </summary>
        private string ldapPhoneNumField;

        /// <summary>
        /// The email is kept as written, and no address syntax is checked.
        /// </summary>
        private string ldapEmailField;

        private string ldapAccountField;

        private string ldapDomainField;

        private string ldapFirstNameField;

        private string ldapLastNameField;

        private string ldapDeptField;

        /// <summary>
        /// The GUID is kept as text and is not parsed into System.Guid, so formatting such as
        /// braces or letter case passes through.
        /// </summary>
        private string ldapGuidField;

        /// <summary>
        /// The XMPP JID is plain text, and no JID syntax is checked.
        /// </summary>
        private string ldapXmppJidField;

        /// <summary>
        /// Holds its value as text, so true, 1 or yes are all kept as written, and any comparison
        /// against it is a string comparison.
        /// </summary>
        private string ldapIsGroupField;

        private string ldapGroupNameField;

        private string ldapGroupIDField;

        /// <summary>
        /// ldapDeviceURI is a single string separate from the LdapDevice array, and nothing keeps
        /// it consistent with the array.
        /// </summary>
        private string ldapDeviceURIField;

        /// <summary>
        /// Backing array for the repeated LdapDevice elements; it is null until assigned.
        /// </summary>
        private LdapDevice[] ldapDeviceField;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gabSystemName {
            get {
                return this.gabSystemNameField;
            }
            set {
                this.gabSystemNameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gabipAddr {
            get {
                return this.gabipAddrField;
            }
            set {
                this.gabipAddrField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gabe164Ext {
            get {
                return this.gabe164ExtField;
            }
            set {
                this.gabe164ExtField = value;
            }
        }

        /// <summary>
        /// ldapUserName, ldapFirstName and ldapLastName are stored separately, and no full name is
        /// derived from the parts.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapUserName {
            get {
                return this.ldapUserNameField;
            }
            set {
                this.ldapUserNameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapTitle {
            get {
                return this.ldapTitleField;
            }
            set {
                this.ldapTitleField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapLocation {
            get {
                return this.ldapLocationField;
            }
            set {
                this.ldapLocationField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapPhoneNum {
            get {
                return this.ldapPhoneNumField;
            }
            set {
                this.ldapPhoneNumField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapEmail {
            get {
                return this.ldapEmailField;
            }
            set {
                this.ldapEmailField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapAccount {
            get {
                return this.ldapAccountField;
            }
            set {
                this.ldapAccountField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapDomain {
            get {
                return this.ldapDomainField;
            }
            set {
                this.ldapDomainField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapFirstName {
            get {
                return this.ldapFirstNameField;
            }
            set {
                this.ldapFirstNameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapLastName {
            get {
                return this.ldapLastNameField;
            }
            set {
                this.ldapLastNameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapDept
        {
            get
            {
                return this.ldapDeptField;
            }
            set
            {
                this.ldapDeptField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapGuid {
            get {
                return this.ldapGuidField;
            }
            set {
                this.ldapGuidField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapXmppJid {
            get {
                return this.ldapXmppJidField;
            }
            set {
                this.ldapXmppJidField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapIsGroup {
            get {
                return this.ldapIsGroupField;
            }
            set {
                this.ldapIsGroupField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapGroupName {
            get {
                return this.ldapGroupNameField;
            }
            set {
                this.ldapGroupNameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapGroupID {
            get {
                return this.ldapGroupIDField;
            }
            set {
                this.ldapGroupIDField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ldapDeviceURI {
            get {
                return this.ldapDeviceURIField;
            }
            set {
                this.ldapDeviceURIField = value;
            }
        }

        /// <summary>
        /// XmlElement with an explicit name and Namespace makes each array entry a sibling
        /// LdapDevice element in the schema namespace, without a wrapping parent, so two devices
        /// give two LdapDevice elements directly under DirectoryContact.
        /// </summary>
        [XmlElement("LdapDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public LdapDevice[] LdapDevice {
            // An LdapDevice element written without the schema namespace would not bind here,
            // since the namespace and local name must both match, and a null array writes no
            // LdapDevice elements at all.
            get {
                return this.ldapDeviceField;
            }
            set {
                this.ldapDeviceField = value;
            }
        }
    }
}
