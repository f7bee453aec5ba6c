/*
 * Holds one UI panel's settings: the panel type, its root node name, a short ID and a flag for
 * black-background clicks. Each property simply reads or writes its backing field.
 */
using System;

namespace IxroLia
{
    /// <summary>
    /// UI Panel信息
    /// </summary>
    public class UIPanelPrefabConfig
    {
        /// <summary>
        /// UI_xx的类型
        /// </summary>
        private System.Type mTypeT = null;
        /// <summary>
        /// IDs are stored as short, so they range from -32768 to 32767.
        /// </summary>
        private short mUIID;
        private string mRootName;
        private bool canClickBlack;

        public Type TypeT
        {
            get { return mTypeT; }
            set { mTypeT = value; }
        }
        /// <summary>
        /// UIPanel root节点的名称
        /// </summary>
        public string RootName
        {
            get { return mRootName; }
            set { mRootName = value; }
        }
        /// <summary>
        /// 该UI的ID
        /// </summary>
        public short UiId
        {
            get { return mUIID; }
            set { mUIID = value; }
        }

        public bool CanClickBlack
        {
            get
            {
                return canClickBlack;
            }
            set
            {
                canClickBlack = value;
            }
        }

    }
}
