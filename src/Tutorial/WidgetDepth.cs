/*
 * Snapshots a UI root's widgets together with their original depths, so the root can be reparented
 * and drawn at new depths and then put back. Construction must come first, because it captures the
 * original parent and depths. ResetChildren later restores both from that snapshot, after any
 * depth changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Tutorial
{
    //needed for the efect of lowering the depth of all sprites behind the transparent background so it doesnt clip thru
    public class WidgetDepth
    {
        public GameObject Parent;
        public Dictionary<UIWidget, int> ChildrenWidgets;
        public Transform OldParent;
        public int NewDepth;
        public bool OverrideDepth { get; set; }
        public string OverrideDepthObjectName { get; set; }

        public WidgetDepth(GameObject root, int newDepth)
        {
            Init(root, newDepth, false);
        }

        public WidgetDepth(GameObject root, int newDepth, bool overrideDepthForWidget)
        {
            Init(root, newDepth, overrideDepthForWidget);
        }

        private void Init(GameObject root, int newDepth, bool overrideDepth)
        {
            Parent = root;
            OldParent = Parent.transform.parent;
            ChildrenWidgets = new Dictionary<UIWidget, int>();
            this.OverrideDepth = overrideDepth;

            //add widgets attached to gameobjects that are children of parent
            foreach (var item in Parent.GetComponentsInChildren<UIWidget>(false))
            {
                if (item != null)
                {
                    ChildrenWidgets.Add(item, item.depth);
                }
            }
            //add widget component attached to parent gameobject
            UIWidget uiWidgetRoot = Parent.GetComponent<UIWidget>();
            if (uiWidgetRoot != null && !ChildrenWidgets.ContainsKey(uiWidgetRoot))
            {
                try
                {
                    ChildrenWidgets.Add(uiWidgetRoot, uiWidgetRoot.depth);
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                }
            }

            // With no widgets, the constructor logs and returns early, leaving NewDepth at 0.
            if (ChildrenWidgets.Count <= 0)
            {
                Debug.LogError("ProcessTutorialItem: widget list is 0");
                return;
            }

            this.NewDepth = newDepth;
        }

        /// <summary>
        /// NewDepth is a running value. Each label raises it by 10 and each other widget lowers it
        /// by 1, in dictionary enumeration order, and the result carries over to later calls. For
        /// example, starting at 50, a sprite, a label and then a sprite get 49, 59 and 58.
        /// </summary>
        public void SetNewParentForRoot(Transform parent)
        {
            Parent.transform.parent = parent;

            foreach (var item in ChildrenWidgets.Keys)
            {
                if (item as UILabel != null)
                {
                    NewDepth = NewDepth + 10;
                }
                else
                {
                    NewDepth = NewDepth - 1;
                }
                item.depth = NewDepth;
            }
        }

        public void SetDepthOverrride(string overrideWidgetName, int overrideDepth)
        {
            foreach (var item in ChildrenWidgets.Keys)
            {
                if (item.name.Contains(overrideWidgetName))
                {
                    item.depth = overrideDepth;    
                    item.SetDirty();
                }
            }
        }

        /// <summary>
        /// Matches on a substring of the name and returns the last match in enumeration order, or
        /// null when nothing matches.
        /// </summary>
        public GameObject GetChildByName(string name)
        {
            GameObject item = null;
            foreach (var kvp in ChildrenWidgets)
            {
                if (kvp.Key.name.Contains(name))
                {
                    item = kvp.Key.gameObject;
                }
            }
            return item;
        }

        public void ResetChildren()
        {
            Parent.transform.parent = OldParent;

            foreach (var item in ChildrenWidgets)
            {
                item.Key.depth = item.Value;
            }

            // Toggling the root off and on makes its widgets run OnDisable and OnEnable again
            // after the depths are restored.
            Parent.gameObject.SetActive(false);
            Parent.gameObject.SetActive(true);
        }

    }
}
