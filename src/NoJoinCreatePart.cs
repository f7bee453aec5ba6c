/*
 * Form for creating a union: the player enters a name, badge, description, open type, minimum
 * level, province and city. The create button validates the input and sends it through
 * TeamPanelNetMsgHelper.Send2CreateUnion. OnInit finds the child widgets, fills the province list,
 * starts a task that waits for the located province and city to preselect them, and then registers
 * listeners. ResetPanel restores defaults when the tab is shown, and RemoveEvent detaches the
 * province listener and the icon handler added by RegisteEvent.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using IxroLia.UIComponent;

namespace IxroLia
{
    public class NoJoinCreatePart : GameUIComponent
    {
        InputField teamNameInput;
        Image badgeIcon;
        Button browseBtn;
        InputField teamDesInput;

        GameObject teamTypeLeftBtn;
        GameObject teamTypeRightBtn;
        GameObject teamTypeLeftGraph;
        GameObject teamTypeRightGraph;
        /// <summary>
        /// 0 for the left type button and 1 for the right; sent as UnionInfo.Open.
        /// </summary>
        int typeValue = 0;

        Button teamLevelReduceBtn;
        Button teamLevelAddBtn;
        Text teamLevelValue;
        /// <summary>
        /// Minimum level, changed in steps of 50; it is 0 after ResetPanel while the label shows
        /// the opening level.
        /// </summary>
        int levelValue;

        Button createBtn;
        Text createTxt;
        SelfDropDown dpProvince;
        SelfDropDown dpCity;
        /// <summary>
        /// Height of one dropdown row, used to scroll an opened list so the selected row is at the
        /// top: value 5 moves the content to y 155.2.
        /// </summary>
        const float DP_HEIGHT = 31.04f;

        protected override void OnInit()
        {
            base.OnInit();
            GetComponents();
            InitDpProvince();
            RegisteEvent();
        }

        void GetComponents()
        {
            teamNameInput = GetUIComponentByPath<InputField>("teamDes/InputField");
            badgeIcon = GetUIComponentByPath<Image>("badgeDes/icon");
            browseBtn = GetUIComponentByPath<Button>("badgeDes/browseBtn");
            teamDesInput = GetUIComponentByPath<InputField>("desDes/desInputField");
            teamTypeLeftBtn = GetGameObjectByPath("typeDes/leftBtn");
            teamTypeRightBtn = GetGameObjectByPath("typeDes/rightBtn");
            teamTypeLeftGraph = GetGameObjectByPath("typeDes/leftBtn/Graph");
            teamTypeRightGraph = GetGameObjectByPath("typeDes/rightBtn/Graph");
            teamLevelReduceBtn = GetUIComponentByPath<Button>("levelDes/leftBtn");
            teamLevelAddBtn = GetUIComponentByPath<Button>("levelDes/rightBtn");
            teamLevelValue = GetUIComponentByPath<Text>("levelDes/bg/des");
            
            createBtn = GetUIComponentByPath<Button>("createBtn");
            createTxt = GetUIComponentByPath<Text>("createBtn/costValue");
            // Creation cost label is set once here, not on each ResetPanel.
            createTxt.text = StrTools.GetNumStr(PackagedParam.UNION_CREATE_COINS());
            dpCity = GetUIComponentByPath<SelfDropDown>("cityDes/dpCity");
            dpProvince = GetUIComponentByPath<SelfDropDown>("cityDes/dpProvince");
            // Province options come straight from CityUtil.ProvinceList, so a dropdown index
            // equals a list index; OnDpProvinceSelected fills the city dropdown for each province.
            dpProvince.AddOptions(CityUtil.ProvinceList);
        }

        /// <summary>
        /// Runs LocalCityRequest as a task, so OnInit goes straight on to RegisteEvent.
        /// </summary>
        void InitDpProvince()
        {
            //定位国标
            TaskManager.Instance.CreateTask(LocalCityRequest(), null, true, true);
        }

        IEnumerator LocalCityRequest()
        {
            // Yields until CityUtil reports that the local province and city are available.
            while (!CityUtil.isLocalGet)
            {
                yield return TaskManager.WaitFOrZero;
            }
            string pName = CityUtil.LocalProvince;
            string cName = CityUtil.LocalCity;
            if (CityUtil.ProvinceList.Contains(pName))
            {
                int proIndex = CityUtil.ProvinceList.IndexOf(pName);
                dpProvince.value = proIndex;
                // Called directly so the city options match the chosen province, whatever the
                // dropdown raises when its value is set.
                OnDpProvinceSelected(proIndex);
                if (CityUtil.ProvinceToCitysDict[pName].Contains(cName))
                {
                    int cityIndex = CityUtil.ProvinceToCitysDict[pName].IndexOf(cName);
                    // Reloads the same city list and selects the located city; an unknown city
                    // keeps the first entry.
                    dpCity.ClearOptions();
                    dpCity.AddOptions(CityUtil.ProvinceToCitysDict[pName]);
                    dpCity.value = cityIndex;
                }
                else
                {
                    dpCity.value = 0;
                }
            }
            else
            {
                // A province missing from the list falls back to the first province and its first
                // city.
                dpProvince.value = 0;
                OnDpProvinceSelected(0);
                dpCity.value = 0;
            }
        }

        public void RegisteEvent()
        {
            dpProvince.onValueChanged.AddListener(OnDpProvinceSelected);
            dpProvince.onDropdrownListCreated.AddListener(OnDpProvinceListCreated);
            dpCity.onDropdrownListCreated.AddListener(OnDpCityListCreated);
            EventTriggerListener.BindClicked(browseBtn.gameObject, OnBrowseBtnClicked);
            EventTriggerListener.BindClicked(teamTypeLeftBtn.gameObject, OnTeamTypeLeftBtnClicked);
            EventTriggerListener.BindClicked(teamTypeRightBtn.gameObject, OnTeamTypeRightBtnClicked);
            EventTriggerListener.BindClicked(teamLevelReduceBtn.gameObject, OnLevelReduceBtnClicked);
            EventTriggerListener.BindClicked(teamLevelAddBtn.gameObject, OnLevelAddBtnClicked);
            EventTriggerListener.BindClicked(createBtn.gameObject, OnCreateBtnClicked);

            // Badge changes picked elsewhere arrive as GuildEditIcon events carrying the sprite
            // name.
            Singleton.Instance.AddClientHandler<string>(UIEventDefine.GuildEditIcon, RefreshIcon);
        }

        public void ResetPanel()
        {
            teamNameInput.text = string.Empty;
            teamDesInput.text = string.Empty;
            UITool.ChangeImage(badgeIcon,"guild_logo_1");
            // Stored level goes to 0 while the label shows UNION_OPEN_LEVEL;
            // OnLevelReduceBtnClicked keeps that label for any value below it.
            levelValue = 0;
            teamLevelValue.text = StrTools.GetNumStr(PackagedParam.UNION_OPEN_LEVEL());
            // Passing null is fine because the handler ignores its argument.
            OnTeamTypeLeftBtnClicked(null);
        }

        public void RemoveEvent()
        {
            dpProvince.onValueChanged.RemoveListener(OnDpProvinceSelected);
            Singleton.Instance.RemoveClientHandler<string>(UIEventDefine.GuildEditIcon, RefreshIcon);
        }
        
        #region Btn Events

        void OnBrowseBtnClicked(GameObject go)
        {
            LogicHandler.mUIManager.ShowUI(603, this, UICollection.EUIParentType.MainUI);
        }

        void OnDpProvinceSelected(int index)
        {
            // index is a ProvinceList index; the city dropdown is refilled and reset to its first
            // city.
            string pName = CityUtil.ProvinceList[index];
            dpCity.ClearOptions();
            dpCity.AddOptions(CityUtil.ProvinceToCitysDict[pName]);
            dpCity.value = 0;
        }

        void OnDpProvinceListCreated()
        {
            // Runs when the dropdown builds its list; this path is the list content under the
            // dropdown.
            RectTransform listRect = dpProvince.transform.Find("Dropdown List/Viewport/Content").GetComponent<RectTransform>();
            listRect.anchoredPosition = new Vector2(listRect.anchoredPosition.x, dpProvince.value * DP_HEIGHT);
        }

        void OnDpCityListCreated()
        {
            RectTransform listRect = dpCity.transform.Find("Dropdown List/Viewport/Content").GetComponent<RectTransform>();
            listRect.anchoredPosition = new Vector2(listRect.anchoredPosition.x, dpCity.value * DP_HEIGHT);
        }

        void OnTeamTypeLeftBtnClicked(GameObject go)
        {
            typeValue = 0;
            teamTypeLeftGraph.SetActive(true);
            teamTypeRightGraph.SetActive(false);
        }

        void OnTeamTypeRightBtnClicked(GameObject go)
        {
            typeValue = 1;
            teamTypeLeftGraph.SetActive(false);
            teamTypeRightGraph.SetActive(true);
        }

        void OnLevelReduceBtnClicked(GameObject go)
        {
            // The compound assignment writes levelValue - 50 first, and Max then clamps it: 30
            // becomes -20 and then 0.
            levelValue = Mathf.Max(0, levelValue -= 50);
            if (levelValue < PackagedParam.UNION_OPEN_LEVEL())
            {
                teamLevelValue.text = StrTools.GetNumStr(PackagedParam.UNION_OPEN_LEVEL());
            }
            else
            {
                teamLevelValue.text = StrTools.GetNumStr(levelValue);
            }
        }

        void OnLevelAddBtnClicked(GameObject go)
        {
            int newValue = levelValue + 50;
            // The check compares the value before the step with the player's Level count from Bag;
            // when refused, the tip is formatted with levelValue + 1.
            if (levelValue >= Bag.Inst.GetItemCount(EItemType.Level))
            {
                SimpleTipPanel.Show(string.Format(PackagedErrorCode.GUILD_EDIT_LEVEL_toString(), levelValue+1));
            }
            else
            {
                levelValue = newValue;
                teamLevelValue.text = StrTools.GetNumStr(levelValue);
            }
        }

        void OnCreateBtnClicked(GameObject go)
        {
            // Checks run in order and stop at the first failure: formatted name not empty, 2 to 6
            // characters inclusive, not all digits (this one also clears the input), no spaces,
            // description not empty, and enough coins for UNION_CREATE_COINS.
            string name = GuildNameUtil.Fomat(teamNameInput.text);
            if (Support.IsEmpty(name))
            {
                SimpleTipPanel.Show(PackagedErrorCode.GUILD_NAME_NULL_toString());
                return;
            }
            if(name.Length <2 || name.Length>6)
            {
                SimpleTipPanel.Show(PackagedErrorCode.GUILD_NAME_LIMIT_toString());
                return;
            }

            if (GuildNameUtil.IsAllNum(name))
            {
                SimpleTipPanel.Show(PackagedErrorCode.UNION_CREATED_FAIL_NAME_NUMBER_toString());
                teamNameInput.text = string.Empty;
                return;
            }
            if (GuildNameUtil.IsHasSpace(name))
            {
                SimpleTipPanel.Show(PackagedErrorCode.UNION_CREATED_FAIL_NAME_SPACE_toString());
                return;
            }
            if (Support.IsEmpty(teamDesInput.text))
            {
                SimpleTipPanel.Show(PackagedErrorCode.GUILD_DES_NULL_toString());
                return;
            }
            if (!Bag.Inst.IsEngough(EItemType.Coins, PackagedParam.UNION_CREATE_COINS()))
            {
                SimpleTipPanel.Show(PackagedErrorCode.UNION_CREATED_FAIL_NOT_ENGOUGH_COINS_toString());
                return;
            }
            // Badge is sent by sprite name and type as typeValue % 2; province and city go as
            // CityUtil ids looked up from the selected dropdown indices.
            SingletonBase<TeamPanelNetMsgHelper>.Instance.Send2CreateUnion(name, badgeIcon.sprite.name, new PUnion.UnionInfo { Open = typeValue%2, LvMin = levelValue, Desc = teamDesInput.text }, CityUtil.GetId(CityUtil.ProvinceList[dpProvince.value]),
                CityUtil.GetId(CityUtil.ProvinceToCitysDict[CityUtil.ProvinceList[dpProvince.value]][dpCity.value]));

        }


        public void RefreshIcon(string iconName)
		{
            UITool.ChangeImage(badgeIcon, iconName);
		}
        #endregion
    }
}
