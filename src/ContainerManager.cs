/*
 * Drives a horizontal five-page menu in which the pages sit 750 units apart. The container slides
 * so that the page for the current slide number, from -2 to 2, is centred. Swipes, drag releases
 * and direct jumps all set _currentSlideNo, clamp it and call MoveToCurrentTarget. That method
 * notifies PageWillBeActive, tweens the container, swaps the passive and active bottom icons, and
 * notifies PageOpened when the tween ends. AsMapPage maps slide numbers to MapPage values,
 * treating 0 and any unlisted number as Map.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = System.Random;

namespace IxroLia
{
    public class ContainerManager : MonoBehaviour
    {
        public RectTransform Container;

        public RectTransform ShopPanel;

        public RectTransform LivePanel;

        public RectTransform HomePanel;

        public RectTransform GuildPanel;

        public RectTransform LeaderboardPanel;


        public RectTransform liveBtn;

        public RectTransform homeBtn;

        public RectTransform guildBtn;

        public RectTransform boardBtn;



        public RectTransform ActiveShopIcon;

        public RectTransform ActiveInboxIcon;

        public RectTransform ActiveSocialIcon;

        public RectTransform ActiveMapIcon;

        public RectTransform ActiveLeaderboardIcon;


        public GameObject PassiveShop;

        public GameObject PassiveLive;

        public GameObject PassiveHome;

        public GameObject PassiveGuild;

        public GameObject PassiveBoard;

        public GameObject ActiveShop;

        public GameObject ActiveInbox;

        public GameObject ActiveMap;

        public GameObject ActiveSocial;

        public GameObject ActiveLeaderboard;


        public RectTransform BottomPanel;


        /// <summary>
        /// Listeners receive the MapPage of the current slide.
        /// </summary>
        public  delegate void InformPage(MapPage mapPage);

        private float PageTransitionDuration;
        private float MenuTransitionDuration;

        /// <summary>
        /// Slide number from -2 (Shop) to 2 (Leaderboard); 0 is the Map page and the initial value.
        /// </summary>
        private int _currentSlideNo;
        private bool _firstLoad;
        /// <summary>
        /// Slide last moved to; Start sets it to -1, so the first move from slide 0 counts as a
        /// change.
        /// </summary>
        private int _oldSlideNo;
        private int _previousSlideNo;

        private Sequence slideTween;
        private float _bottomPanelScale;
        private int _sortingSocial;

        /// <summary>
        /// Raised at the start of every move, before the tween begins.
        /// </summary>
        public InformPage PageWillBeActive;
        /// <summary>
        /// Raised when the slide sequence completes.
        /// </summary>
        public InformPage PageOpened;

        public int CurrentSlideNo
        {
            get { return _currentSlideNo; }
        }

        /// <summary>
        /// Page of the slide most recently recorded by MoveToCurrentTarget; once a change has been
        /// handled, this equals the current page.
        /// </summary>
        public MapPage PreviousMapPage
        {
            get { return AsMapPage(_oldSlideNo); }
        }

        public void Start()
        {
            PageTransitionDuration = 1f;
            MenuTransitionDuration = 0.5f;

            _oldSlideNo = -1;

            _bottomPanelScale = BottomPanel.localScale.x;

            float width = 750f;

            // Each page is placed at its slide number times 750, so moving the container to -slide
            // × 750 centres that page. For example, slide 2 puts the container at -1500, which
            // brings LeaderboardPanel from 1500 to 0.
            ShopPanel.localPosition = new Vector3(-2 * width, 0f, 0f);
            LivePanel.localPosition = new Vector3(-1 * width, 0f, 0f);
            HomePanel.localPosition = new Vector3(0f, 0f, 0f);
            GuildPanel.localPosition = new Vector3(1 * width, 0f, 0f);
            LeaderboardPanel.localPosition = new Vector3(2 * width, 0f, 0f);
            _firstLoad = true;
            MoveToCurrentTarget();
        }

        public MapPage GetActivePage()
        {
            return AsMapPage(_currentSlideNo);
        }

        public void OnSwipe(int direction)
        {
            // A negative direction moves one slide right (number up); anything else, including
            // zero, moves one slide left.
            if (direction < 0)
            {
                SlideToRight();
            }
            else
            {
                SlideToLeft();
            }
        }

        private void SlideToRight()
        {
            _currentSlideNo++;
            // Clamped at 2, so swiping past the last page re-runs the move to that same page.
            if (_currentSlideNo > 2)
            {
                _currentSlideNo = 2;
            }
            MoveToCurrentTarget();
        }

        private void SlideToLeft()
        {
            _currentSlideNo--;
            if (_currentSlideNo < -2)
            {
                _currentSlideNo = -2;
            }
            MoveToCurrentTarget();
        }


        private void MoveToCurrentTarget()
        {
            if (PageWillBeActive != null)
            {
                PageWillBeActive(AsMapPage(_currentSlideNo));
            }


            float refWidth = 750f;


            // A still-playing sequence is killed so that two slide tweens never drive the
            // container at once.
            if (slideTween != null && slideTween.IsPlaying())
            {
                slideTween.Kill();
            }

            slideTween = DOTween.Sequence();
            slideTween.SetEase(Ease.Linear);

            // Completes any other container tweens first, snapping them to their end before the
            // new move starts.
            Container.DOKill(true);
            slideTween.Append(Container
                .DOLocalMoveX(-_currentSlideNo*refWidth ,PageTransitionDuration)
                .SetEase(Ease.OutExpo));

            // Every icon is reset to passive, and then only the one for the current slide is
            // switched to active.
            PassiveShop.SetActive(true);
            PassiveLive.SetActive(true);
            PassiveHome.SetActive(true);
            PassiveGuild.SetActive(true);
            PassiveBoard.SetActive(true);

            ActiveShop.SetActive(false);
            ActiveInbox.SetActive(false);
            ActiveMap.SetActive(false);
            ActiveSocial.SetActive(false);
            ActiveLeaderboard.SetActive(false);

            RectTransform swapIcon;
            switch (_currentSlideNo)
            {
                case -2:
                    PassiveShop.SetActive(false);
                    ActiveShop.SetActive(true);
                    swapIcon = ActiveShopIcon;
                    break;
                // Slide -1 is the Lives page, but it uses the Inbox active icon.
                case -1:
                    PassiveLive.SetActive(false);
                    ActiveInbox.SetActive(true);
                    swapIcon = ActiveInboxIcon;
                    break;
                case 1:
                    PassiveGuild.SetActive(false);
                    ActiveSocial.SetActive(true);
                    swapIcon = ActiveSocialIcon;
                    break;
                case 2:
                    PassiveBoard.SetActive(false);
                    ActiveLeaderboard.SetActive(true);
                    swapIcon = ActiveLeaderboardIcon;
                    break;
                default:
                    PassiveHome.SetActive(false);
                    ActiveMap.SetActive(true);
                    swapIcon = ActiveMapIcon;
                    break;
            }

            // This is set before the early return below, so PageOpened fires even when the slide
            // did not change.
            slideTween.OnComplete(() =>
            {
                if (PageOpened != null)
                {
                    PageOpened(AsMapPage(_currentSlideNo));
                }
                slideTween = null;
            });

            // Re-selecting the current slide skips both the recording step and the icon punch.
            if (_oldSlideNo == _currentSlideNo)
            {
                return;
            }

            _oldSlideNo = _currentSlideNo;

            // The first move, made from Start, skips the punch so that no icon bounces on load.
            if (_firstLoad)
            {
                _firstLoad = false;
            }
            else
            {
                // Completes any tween running on the icon, then punches its scale by 0.2 over
                // MenuTransitionDuration.
                swapIcon.DOKill(true);
                swapIcon.DOPunchScale(Vector3.one*0.2f, MenuTransitionDuration, 3, 1f);
            }
        }

        public void FocusSocial(bool focus)
        {
            return;
        }

        public MapPage GetCurrentMapPage()
        {
            return AsMapPage(_currentSlideNo);
        }

        private MapPage AsMapPage(int currentSlideNo)
        {
            switch (currentSlideNo)
            {
                case -2:
                    return MapPage.Shop;
                case -1:
                    return MapPage.Lives;
                case 1:
                    return MapPage.Social;
                case 2:
                    return MapPage.Leaderboard;
                default:
                    return MapPage.Map;
            }
        }

        public void SlideToPosition(int position)
        {
            if (position < -2)
            {
                position = -2;
            }
            if (position > 2)
            {
                position = 2;
            }
            _currentSlideNo = position;
            MoveToCurrentTarget();
        }

        public void SlideToNext(float next)
        {
            // A value of next <= 0 moves right (number up) and a positive one moves left; the
            // result is then clamped to -2..2.
            _currentSlideNo += next <= 0 ? 1 : -1;
            _currentSlideNo = Math.Max(-2, Math.Min(2, _currentSlideNo));
            MoveToCurrentTarget();
        }

        public void SlideToNearest()
        {
            float screenWidth = 750;

            float xValue = Container.transform.localPosition.x;
            float x = Math.Abs(xValue);

            // Rounds to the nearest page. For x = -900, (900 + 375) / 750 = 1 and reverse is 1,
            // giving slide 1; x = -1200 gives 2, and x = 800 gives 1 with reverse -1, giving slide
            // -1.
            int mapRemainder =  (int)(x + screenWidth*0.5f)/ (int)screenWidth;
            // A container at or left of zero means a non-negative slide number, because the
            // container sits at -slide × 750.
            int reverse = xValue <= 0 ? 1 : -1;
            _currentSlideNo = mapRemainder * reverse;
            _currentSlideNo = Math.Max(-2, Math.Min(2, _currentSlideNo));
            MoveToCurrentTarget();
        }

        public void KillTweens()
        {
            if (slideTween != null)
            {
                slideTween.Kill();
            }
            // DOKill runs without completing, so the container stays wherever it currently is.
            Container.DOKill();
        }
    }
}
