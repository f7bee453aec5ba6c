/*
 * Backs one row of a settings panel, chosen by index. Row 0 toggles music, row 1 toggles sound
 * effects, and row 2 switches its background sprite and accepts clicks only when the level count
 * is above 4. A click flips a 0/1 value in PlayerPrefs and asks SoundManager to reload its enabled
 * state. The row's open and close children then mirror that state, a click sound plays and the
 * optional callback runs.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
namespace IxroLia
{
    public class SettingItem
    {
        int _index = 0;
        Action exAction;
        public GameObject item;        
        GameObject open;
        GameObject closed;

        Image itemBg;

        public void Init(Transform setItem, int index, Action ac = null)
        {
            exAction = ac;
            _index = index;
            item = setItem.gameObject;
            itemBg = item.GetComponent<Image>();
            open = setItem.Find("open").gameObject;
            closed = setItem.Find("close").gameObject;
            EventTriggerListener.BindClicked(item, OnItemClick);

            if (_index == 0)
            {
                // The open and close children are shown from SoundManager's current state, so
                // exactly one of them is active.
                closed.SetActive(!SoundManager.Instance.MusicEnabled);
                open.SetActive(SoundManager.Instance.MusicEnabled);

            }
            else if (_index == 1)
            {
                closed.SetActive(!SoundManager.Instance.FxEnabled);
                open.SetActive(SoundManager.Instance.FxEnabled);
            }
            else if (index == 2)
            {
                int roomID = Bag.Inst.GetItemCount(EItemType.Level);

                // Example: level 4 gives the first sprite and no raycasts, so the row cannot be
                // clicked; level 5 gives the second sprite and clicks work.
                UITool.ChangeImage(itemBg, roomID <= 4 ? "base_btn_hui01.png" : "base_btn_cheng01.png");
                itemBg.raycastTarget = roomID > 4;

            }
        }

        void OnItemClick(GameObject go)
        {           
            if (_index == 0)
            {
                // Any nonzero stored value counts as on. PlayerPrefs.GetInt returns 0 for a
                // missing key, so the first click stores 1.
                bool isMusic = !(PlayerPrefs.GetInt(LogOnSoundManage.instance.isMusic) == 0);
                if (isMusic)
                {
                    PlayerPrefs.SetInt(LogOnSoundManage.instance.isMusic, 0);
                }
                else
                {
                    PlayerPrefs.SetInt(LogOnSoundManage.instance.isMusic, 1);
                }

                // The display is read back from SoundManager after the reset, not from the value
                // just written.
                SoundManager.Instance.ResetMusicEnable();
                closed.SetActive(!SoundManager.Instance.MusicEnabled);
                open.SetActive(SoundManager.Instance.MusicEnabled);
            }
            else if (_index == 1)
            {
                bool isVoice = !(PlayerPrefs.GetInt(LogOnSoundManage.instance.isVoice) == 0);

                if (isVoice)
                {
                    PlayerPrefs.SetInt(LogOnSoundManage.instance.isVoice, 0);
                }
                else
                {
                    PlayerPrefs.SetInt(LogOnSoundManage.instance.isVoice, 1);
                }

                SoundManager.Instance.ResetVoiceEnable();
                closed.SetActive(!SoundManager.Instance.FxEnabled);
                open.SetActive(SoundManager.Instance.FxEnabled);
            }
            // The click sound and exAction run for every row index, including row 2.
            SoundManager.Instance.PlayAudioAccos(SoundType.Play_Click);

            if (exAction != null)
                exAction();
        }

    }
}
