/*
 * Plain data for one tutorial step: which step it is, which UI object to point at, the message to
 * show and the action that finishes the step. All four constructors share Init for the required
 * fields. The longer constructors also set the background mode, the message location or a widget
 * parent override name, and anything not passed keeps its default value. ID, GUIItemName,
 * ActionToComplete and Message are fixed by Init, while properties with public setters, such as
 * Widget and IsCompleted, can change later.
 */
using UnityEngine;

namespace Tutorial
{
    public class TutorialItem
    {
        public TutorialID ID { get; private set; } //each id has to be unique

        public TutorialBackgroundMode BackgroundMode { get; set; }

        public TutorialMessageLocation MessageLocation { get; set; }//position on the screen

        /// <summary>
        /// Steps with nothing to highlight pass an empty string.
        /// </summary>
        public string GUIItemName { get; private set; } //gameobject to highlight

        public WidgetDepth Widget { get; set; }

        public string OverrideWigetParentName { get; set; }

        public RequiredAction ActionToComplete { get; private set; } //the thing that needs tbe done in order to continue

        public string Message { get; private set; }

        public bool IsCompleted { get; set; }

        public bool ShowArrow { get; set; }


        public TutorialItem(TutorialID id, string itemName, string msg, RequiredAction action, bool showArrow)
        {
            Init(id, itemName, msg, action, showArrow);
        }

        public TutorialItem(TutorialID id, string itemName, string msg, RequiredAction action, bool showArrow,
            TutorialBackgroundMode bgMode)
        {
            Init(id, itemName, msg, action, showArrow);
            BackgroundMode = bgMode;
        }

        public TutorialItem(TutorialID id, string itemName, string msg, RequiredAction action, bool showArrow,
            TutorialMessageLocation loc)
        {
            Init(id, itemName, msg, action, showArrow);
            MessageLocation = loc;
        }

        public TutorialItem(TutorialID id, string itemName, string msg, RequiredAction action, bool showArrow,
            TutorialMessageLocation loc, string overrideParent)
        {
            Init(id, itemName, msg, action, showArrow);
            MessageLocation = loc;
            OverrideWigetParentName = overrideParent;
        }

        private void Init(TutorialID id, string itemName, string msg, RequiredAction action, bool showArrow)
        {
            ID = id;
            GUIItemName = itemName;
            ActionToComplete = action;
            ShowArrow = showArrow;

            Message = msg;
        }
    }
}
