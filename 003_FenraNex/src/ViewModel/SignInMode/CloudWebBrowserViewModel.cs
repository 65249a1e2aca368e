/*
 * Holds view-model data for sharing files from cloud storage. CloudFileItem turns a raw cloud file
 * object into display values: a category taken from the file extension, a readable size and a
 * reformatted time taken from the object's ctime. CloudWebBrowserViewModel wraps the item being
 * shared and chooses its display name in Initialize. Both classes carry the same layout and
 * panel-state flags, whose setters raise a change notification on every assignment.
 * CloudStorageItem is a named entry with a link flag and, for one name, an icon.
 */
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Utilities;
using System.Windows.Media.Imaging;

namespace RealPresenceContent.ViewModel.SignInMode
{
    public class CloudWebBrowserViewModel : ViewModelBase
    {
        private string m_sharingFileName;
        private bool bSupportLayoutControl = false;
        private bool secondSwitchBtnVisiblility = false;
        private bool secondSwitchBtnIsChecked = false;
        private bool secondSwitchBtnIsEnable = false;

        private Model.Hendrix.PanelViewState state;
        private bool restorable;
        private CloudFileItem m_sharingFileItem;

        /// <summary>
        /// Raises the change notification only when the value actually changes.
        /// </summary>
        public string SharingFileName
        {
            get { return m_sharingFileName; }
            set
            {
                if (m_sharingFileName != value)
                {
                    m_sharingFileName = value;
                    OnPropertyChanged("SharingFileName");
                }
            }
        }
        /// <summary>
        /// This flag and the ones after it raise the notification on every assignment, even when
        /// the value stays the same.
        /// </summary>
        public bool BSupportLayoutControl
        {
            get
            {
                return bSupportLayoutControl;
            }
            set
            {
                bSupportLayoutControl = value;
                base.OnPropertyChanged("BSupportLayoutControl");
            }
        }

        public bool SecondSwitchBtnVisiblility
        {
            get
            {
                return secondSwitchBtnVisiblility;
            }

            set
            {
                secondSwitchBtnVisiblility = value;
                OnPropertyChanged("SecondSwitchBtnVisiblility");
            }
        }

        public bool SecondSwitchBtnIsChecked
        {
            get
            {
                return secondSwitchBtnIsChecked;
            }

            set
            {
                secondSwitchBtnIsChecked = value;
                OnPropertyChanged("SecondSwitchBtnIsChecked");
            }
        }

        public bool SecondSwitchBtnIsEnable
        {
            get
            {
                return secondSwitchBtnIsEnable;
            }
            set
            {
                secondSwitchBtnIsEnable = value;
                OnPropertyChanged("SecondSwitchBtnIsEnable");
            }
        }
        public Model.Hendrix.PanelViewState State
        {
            get
            {
                return state;
            }

            set
            {
                state = value;
                OnPropertyChanged("State");
            }
        }
        public bool Restorable
        {
            get
            {
                return restorable;
            }

            set
            {
                restorable = value;
                OnPropertyChanged("Restorable");
            }
        }

        public CloudFileItem SharingFileItem
        {
            get { return m_sharingFileItem; }
            set
            {
                if (m_sharingFileItem != value)
                {
                    m_sharingFileItem = value;
                    OnPropertyChanged("SharingFileItem");
                }
            }
        }

        /// <summary>
        /// sharingItem must not be null, because its Name is read immediately. The display name
        /// uses Name and falls back to the underlying file object's name; if both are empty,
        /// SharingFileName keeps its previous value. The CloudFileItem constructor does not fill
        /// Name, so an item built from a file object alone always takes the fallback.
        /// </summary>
        public void Initialize(CloudFileItem sharingItem)
        {
            SharingFileItem = sharingItem;
            if (string.IsNullOrEmpty(sharingItem.Name))
            {
                if (sharingItem.FileObject != null)
                {
                    SharingFileName = sharingItem.FileObject.name;
                }
            }
            else
            {
                SharingFileName = sharingItem.Name;
            }
        }
    }

    public class CloudStorageItem
    {
        public string Name { get; set; }

        public BitmapImage Image { get; set; }

        public bool IsLinked { get; set; }

        /// <summary>
        /// The icon is set only for the exact, case-sensitive name OneDrive; any other name leaves
        /// Image null.
        /// </summary>
        public CloudStorageItem(string name, bool linked)
        {
            Name = name;
            IsLinked = linked;
            if (name == "OneDrive")
            {
                Image = new BitmapImage(new System.Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_onedrive.png"));
            }
        }
    }

    public class CloudFileItem : ViewModelBase
    {
        private bool _isSharing;
        private bool bSupportLayoutControl = false;
        private bool secondSwitchBtnVisiblility = false;
        private bool secondSwitchBtnIsChecked = false;
        private bool secondSwitchBtnIsEnable = false;
        private Model.Hendrix.PanelViewState state;
        private bool restorable;

        public CloudShareFileType FileType { get; set; }
        public string Name { get; set; }
        public string LastModifiedTime { get; set; }
        public string Size { get; set; }
        public bool IsSharing
        {
            get { return _isSharing; }
            set
            {
                if (_isSharing != value)
                {
                    _isSharing = value;
                    OnPropertyChanged("IsSharing");
                }
            }
        }
        public CloudFileObject FileObject { get; set; }

        /// <summary>
        /// obj may be null. In that case, or when the object's name is empty, FileType, Size and
        /// LastModifiedTime keep their defaults. Name is never copied from obj here.
        /// </summary>
        public CloudFileItem(CloudFileObject obj)
        {
            IsSharing = false;
            FileObject = obj;
            if (obj != null && !string.IsNullOrEmpty(obj.name))
            {
                // Folders get an empty size and skip the extension lookup.
                if (obj.isfolder)
                {
                    FileType = CloudShareFileType.FOLDER;
                    Size = string.Empty;
                }
                else
                {
                    FileType = ParseFileType(System.IO.Path.GetExtension(obj.name));
                    Size = BytesToString(obj.size);
                }
                LastModifiedTime = ParseFileCTIME(obj.ctime);
            }
        }
        /// <summary>
        /// Returns UNSUPPORTED unless the PholioManager accepts the extension, which it receives
        /// with the leading dot that GetExtension returns. An accepted extension is then matched
        /// without the dot and in lower case, so ".PDF" gives PDF. An accepted extension that is
        /// not in the list gives OTHERSUPPORTED.
        /// </summary>
        private CloudShareFileType ParseFileType(string extensionName)
        {
            CloudShareFileType fileType = CloudShareFileType.UNSUPPORTED;
            if (ModuleContext.Instance.PholioManager.IsFileSupportedToShare(extensionName))
            {
                switch (extensionName.TrimStart('.').ToLower())
                {
                    case "txt":
                    case "rtf":
                        fileType = CloudShareFileType.TXT;
                        break;
                    case "jpg":
                    case "png":
                    case "bmp":
                    case "webp":
                    case "gif":
                        fileType = CloudShareFileType.IMAGE;
                        break;
                    case "doc":
                    case "docx":
                        fileType = CloudShareFileType.WORD;
                        break;
                    case "ppt":
                    case "pptx":
                        fileType = CloudShareFileType.PPT;
                        break;
                    case "xls":
                    case "xlsx":
                        fileType = CloudShareFileType.EXCEL;
                        break;
                    case "pdf":
                        fileType = CloudShareFileType.PDF;
                        break;
                    default:
                        fileType = CloudShareFileType.OTHERSUPPORTED;
                        break;
                }
            }

            return fileType;
        }

        private string ParseFileCTIME(string ctime)
        {
            // A null or empty ctime gives an empty string rather than a parse error.
            if (string.IsNullOrEmpty(ctime))
            {
                return string.Empty;
            }
            else
            {
                // Replaces every T with a space and drops the last character, then parses the
                // result with the current culture and writes it as month/day/year with a 24-hour
                // clock. The cut uses the original length, which the replacement does not change,
                // so exactly one trailing character is removed.
                return System.Convert.ToDateTime(ctime.Replace(@"T", @" ").Substring(0, ctime.Length - 1)).ToString("MM/dd/yyyy HH:mm:ss");
            }
        }

        /// <summary>
        /// The unit is chosen from the base-1024 logarithm of the absolute value. For example, 1536
        /// gives a logarithm of about 1.06, so place is 1, and 1536/1024 is 1.5, which gives "1.5
        /// KB". A value of 500 gives place 0 and returns "500 B".
        /// </summary>
        private string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
            // Zero is handled first because the logarithm of 0 is negative infinity. This branch
            // returns "0B", without the space the other results have.
            if (byteCount == 0)
            {
                return "0" + suf[0];
            }
            long bytes = System.Math.Abs(byteCount);
            int place = System.Convert.ToInt32(System.Math.Floor(System.Math.Log(bytes, 1024)));
            double num = System.Math.Round(bytes / System.Math.Pow(1024, place), 1);
            // Math.Sign restores the sign that Math.Abs removed, so negative counts come out
            // negative.
            return (System.Math.Sign(byteCount) * num).ToString() + " " + suf[place];
        }

        public bool BSupportLayoutControl
        {
            get
            {
                return bSupportLayoutControl;
            }
            set
            {
                bSupportLayoutControl = value;
                OnPropertyChanged("BSupportLayoutControl");
            }
        }
        public bool SecondSwitchBtnVisiblility
        {
            get
            {
                return secondSwitchBtnVisiblility;
            }

            set
            {
                secondSwitchBtnVisiblility = value;
                OnPropertyChanged("SecondSwitchBtnVisiblility");
            }
        }

        public bool SecondSwitchBtnIsChecked
        {
            get
            {
                return secondSwitchBtnIsChecked;
            }

            set
            {
                secondSwitchBtnIsChecked = value;
                OnPropertyChanged("SecondSwitchBtnIsChecked");
            }
        }

        public bool SecondSwitchBtnIsEnable
        {
            get
            {
                return secondSwitchBtnIsEnable;
            }
            set
            {
                secondSwitchBtnIsEnable = value;
                OnPropertyChanged("SecondSwitchBtnIsEnable");
            }
        }
        public Model.Hendrix.PanelViewState State
        {
            get
            {
                return state;
            }

            set
            {
                state = value;
                OnPropertyChanged("State");
            }
        }
        public bool Restorable
        {
            get
            {
                return restorable;
            }

            set
            {
                restorable = value;
                OnPropertyChanged("Restorable");
            }
        }
    }
}
