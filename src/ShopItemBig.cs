/*
 * Renders one large shop entry: price, title and icon images, diamond count, discount badge, tag
 * and an optional grid of bundled items. SetData fills everything from the item's template and
 * rebuilds the grid from a template cell that OnInit moves out of the grid. Refresh hides the
 * entry once CanBuy fails; otherwise it re-runs SetData for CloudService items and only the tag
 * for others. The buy button does nothing while ShopService reports offline, opens MonthCardPanel
 * for Bottle items and otherwise requests payment.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PShop;

namespace IxroLia
{
    public class ShopItemBig : ShopItemBase
    {
        Text diamondCount;
        Text tagText;
        GameObject buyBtn;
        Text price;
        Image title;
        Image lImg;
        Text discount;
        GameObject discountGo;
        GameObject itemPrefab;
        protected GameObject grid;
        protected GridLayoutGroup gridLayout;
        protected override void OnInit()
        {
            grid = GetGameObjectByPath("grid");
            itemPrefab = GetGameObjectByPath("grid/item");
            if (itemPrefab != null)
            {
                // The template is lifted to the grid's parent and hidden so it stays outside the
                // children the grid is cleared of and is never counted as a grid child.
                itemPrefab.transform.parent = grid.transform.parent;
                itemPrefab.SetActive(false);
                gridLayout = grid.GetComponent<GridLayoutGroup>();
            }
            buyBtn = GetGameObjectByPath("buyBtn");
            price = GetUIComponentByPath<Text>("buyBtn/Text");
            discount = GetUIComponentByPath<Text>("buyBtn/discount/Text");
            discountGo = discount.transform.parent.gameObject;
            title = GetUIComponentByPath<Image>("title");
            lImg = GetUIComponentByPath<Image>("lImg");

            diamondCount = GetUIComponentByPath<Text>("diamond/count");
            tagText = GetUIComponentByPath<Text>("tag/Text");
            EventTriggerListener.BindClicked(buyBtn, ClickBuyBtn);
        }

        protected void ClickBuyBtn(GameObject go)
        {
            if (SingletonBase<ShopService>.Instance.NetWorkOffline())
            {
                return;
            }
            
            if (data.tt.Type == (int)ShopItemType.Bottle)
            {
                StageManager.getInstance().GetCurrentStage().UIManager.ShowUI((short)UIConst.StagePanelId.MonthCardPanel);
            }
            else
            {
                data.RequestBuy();
            }
        }
        
        public override void SetData(ShopItemData itemData)
        {
            data = itemData;

            price.text = string.Format("{0}元", UITool.GetHundredStr(data.tt.Price));
            UITool.ChangeImage(title, data.tt.Title);
            title.SetNativeSize();
            UITool.ChangeImage(lImg, data.tt.Icon);
            lImg.SetNativeSize();
            diamondCount.text = data.tt.Diamond.ToString();
            // Discount is stored in tenths: 85 shows 8.5, and 80 uses integer division to show 8;
            // the badge is hidden when Discount is 0.
            if (data.tt.Discount % 10 > 0)
            {
                discount.text = string.Format("{0:N1}", (float)data.tt.Discount / 10);
            }
            else
            {
                discount.text = string.Format("{0}", data.tt.Discount / 10);
            }
            discountGo.SetActive(data.tt.Discount>0);
            RefreshTag();
            //道具相关
            if (grid != null)
            {
                UITool.ClearChildren(grid.transform);
                // ItemIds and ItemCounts are read by the same index, so ItemCounts must have at
                // least as many entries; ids missing from ConfItem are skipped.
                for (int i = 0; i < data.tt.ItemIds.Count; i++)
                {
                    var itemTT = ConfItem.Get((int)data.tt.ItemIds[i]);
                    if (itemTT != null)
                    {
                        // The FakeDiamond entry sets the diamond label instead of getting a grid
                        // cell, overriding the template's Diamond value.
                        if (itemTT.id == (int)EItemType.FakeDiamond)
                        {
                            diamondCount.text = data.tt.ItemCounts[i].ToString();
                        }
                        else
                        {
                            GameObject itemGO = UITool.CreateAndSetParent(itemPrefab, grid.transform);
                            itemGO.SetActive(true);
                            var item = Make<ShopItemItem>(itemGO);
                            item.SetData(itemTT, data.tt.ItemCounts[i]);
                        }
                    }
                }
            }

            
            if (grid != null)
            {
                // A single item is enlarged to 1.1 and the grid shifted left with padding -28;
                // otherwise left padding is 20, with top 14 in both cases.
                if (grid.transform.childCount == 1)
                {
                    grid.transform.GetChild(0).localScale = Vector3.one * 1.1f;
                    gridLayout.padding = new RectOffset(-28, 0, 14, 0);
                }
                else
                {
                    gridLayout.padding = new RectOffset(20, 0, 14, 0);
                }
            }
        }
        void RefreshTag()
        {
            // A blank Tag hides the badge even for Bottle or limited items. When a tag is present,
            // Bottle shows remaining days, a purchase limit shows the count, and otherwise the tag
            // text is shown with literal backslash-n sequences turned into line breaks.
            if (data.tt.Tag.Trim() == "")
            {
                tagText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                tagText.transform.parent.gameObject.SetActive(true);
                if (data.tt.Type == (int)ShopItemType.Bottle)
                {
                    tagText.text = string.Format("仅限\n{0}天", data.GetRemainingDay(0));
                }
                else if (data.tt.LimitTimes > 0)
                {
                    tagText.text = string.Format("限购\n{0}次", data.tt.LimitTimes);
                }
                else
                {
                    tagText.text = data.tt.Tag.Replace("\\n", "\n");
                }
            }
        }

        public override void Refresh()
        {
            if (data.CanBuy())
            {
                //月卡是需要动态描述的，其他的道具以后再整
                if (data.tt.Type == (int)ShopItemType.CloudService)
                {
                    SetData(data);
                }
                else
                {
                    RefreshTag();
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }


    }
}
