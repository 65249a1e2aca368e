using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Hendrix
{
    /// <summary>
    /// The state of a panel (a shared content) on the room device's screen; on the wire it is its number.
    /// allState asks for the panels in any state.
    /// </summary>
    public enum PanelViewState
    {
        /// <summary>
        /// allState is 0. A State member missing from the message therefore deserializes as
        /// allState, not as a real state.
        /// </summary>
        allState,
        onstage,
        minimized
    }

    /// <summary>
    /// What the layout buttons ask the room device to do with panels; on the wire it is its number.
    /// </summary>
    public enum PanelActions
    {
        /// <summary>
        /// ADD_TO_STAGE is 0, so a body whose Action was never set still asks to add to stage.
        /// </summary>
        ADD_TO_STAGE,
        MAXIMIZE_TO_FULL_SCREEN,
        RESTORE_FROM_FULL_SCREEN
    }

    /// <summary>
    /// The answer to GET /rest/current/uicontrol/panel.
    /// </summary>
    [DataContract]
    public class ContentLayoutState
    {
    }

    /// <summary>
    /// The body of POST /rest/current/uicontrol/panel.
    /// </summary>
    [DataContract]
    public class SetPanelStateBody
    {
        /// <summary>
        /// Member names go on the wire as written, so their casing (panelIds, Action, State) has to
        /// match the device's. A null list is still written out, as null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<string> panelIds { get; set; }

        [DataMember(IsRequired = false)]
        public PanelActions Action { get; set; }
    }

    /// <summary>
    /// The panel states the room device sends on the layout websocket (before version 4: panels named by sourceId).
    /// </summary>
    [DataContract]
    public class NotifiedPanelViewsState
    {
        [DataMember(IsRequired = false)]
        public List<StateChangedPanelView> stateChangedObjs { get; set; }
    }

    /// <summary>
    /// One panel's change. A missing restorable reads as false.
    /// </summary>
    [DataContract]
    public class StateChangedPanelView
    {
        [DataMember(IsRequired = false)]
        public string sourceId { get; set; }

        /// <summary>
        /// A missing State reads as allState (0).
        /// </summary>
        [DataMember(IsRequired = false)]
        public PanelViewState State { get; set; }

        [DataMember(IsRequired = false)]
        public bool restorable { get; set; }
    }

    /// <summary>
    /// The panel states from version 4 on: panels named by panelId, inside panelViews.
    /// </summary>
    [DataContract]
    public class NotifiedPanelViewsState_NewVersion
    {
        [DataMember(IsRequired = false)]
        public NotifiedPanelViews_NewVersion panelViews { get; set; }
    }

    [DataContract]
    public class NotifiedPanelViews_NewVersion
    {
        [DataMember(IsRequired = false)]
        public List<StateChangedPanelView_NewVersion> stateChangedObjs { get; set; }
    }

    [DataContract]
    public class StateChangedPanelView_NewVersion
    {
        [DataMember(IsRequired = false)]
        public string panelId { get; set; }

        /// <summary>
        /// A missing State reads as allState (0).
        /// </summary>
        [DataMember(IsRequired = false)]
        public PanelViewState State { get; set; }

        [DataMember(IsRequired = false)]
        public bool restorable { get; set; }
    }
}
