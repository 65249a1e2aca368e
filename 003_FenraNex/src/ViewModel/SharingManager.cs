using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel.SignInMode;
using System.Collections.ObjectModel;
using System.Linq;

namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// What is being shared to the paired room: the local content (a LocalContentInfo: a monitor or an application)
    /// and the cloud files (CloudFileItem), shown by LocalShareListControl and CloudShareListControl.
    /// </summary>
    public class SharingManager
    {
        private static readonly SharingManager instance = new SharingManager();
        private readonly ObservableCollection<object> sharingItems = new ObservableCollection<object>();

        public static SharingManager Instance
        {
            get { return instance; }
        }

        public ObservableCollection<object> SharingItems
        {
            get { return sharingItems; }
        }

        /// <summary>The room's panel id of the local content, learnt from the layout notifications.</summary>
        public string LocalContentSharingId { get; set; }

        /// <summary>Whether the layout (full screen / stage) switch is shown on the shared items.</summary>
        public bool LayoutControlVisible { get; set; }

        /// <summary>The lab feature of the settings turns the layout control on; off when unset or "Off".</summary>
        public void SetLayoutControlVisibleState()
        {
            string turnOn = ConfigManager.Instance.GetConfig(ConfigType.PPA_SETTING_TURNON_LAYOUTCONTROL);
            LayoutControlVisible = !string.IsNullOrEmpty(turnOn) && turnOn != StringUtils.GetString("PPA_SETTING_AUTO_DISCONNECT_OPTION_OFF");
        }

        public bool IsLocalContentSharing()
        {
            return GetLocalContentSharing() != null;
        }

        public object GetLocalContentSharing()
        {
            return sharingItems.FirstOrDefault(o => o is LocalContentInfo);
        }

        /// <summary>Takes the local content out of the sharing list; returns it, or null when none was shared.</summary>
        public object RemoveLocalContent()
        {
            object local = GetLocalContentSharing();
            if (local != null)
            {
                sharingItems.Remove(local);
                LocalContentSharingId = null;
            }
            return local;
        }

        public CloudFileItem GetSharingCloudFile(string fileId)
        {
            return sharingItems.OfType<CloudFileItem>().FirstOrDefault(f => f.FileObject != null && f.FileObject.id == fileId);
        }
    }
}
