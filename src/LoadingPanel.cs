using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia
{
    /// <summary>
    /// The boot loading screen. It builds and keeps the "defaultLayer" canvas that LoginStage
    /// takes over afterwards (child LoadingLogoImage with markImg/Bg); its parent is where
    /// GameLoadingPanel is placed.
    /// </summary>
    public class LoadingPanel
    {
        private static LoadingPanel instance;

        private readonly GameObject layer;
        private readonly Text progressText;
        private GameObject tipPanel;
        private Text tipText;
        private Action tipAction;

        public float Target { get; private set; }

        public static LoadingPanel Instance
        {
            get
            {
                if (instance == null) instance = new LoadingPanel();
                return instance;
            }
        }

        private LoadingPanel()
        {
            GameObject root = new GameObject("LoadingCanvas");
            root.AddComponent<Canvas>();
            GameObject.DontDestroyOnLoad(root);

            layer = Child(root, "defaultLayer");
            layer.AddComponent<Canvas>();
            GameObject logo = Child(layer, "LoadingLogoImage");
            logo.AddComponent<Image>();
            GameObject mark = Child(logo, "markImg");
            Child(mark, "Bg").AddComponent<Image>();
            progressText = Child(layer, "Progress").AddComponent<Text>();
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>The game starts: show the loading screen from zero.</summary>
        public void OnEnterGame()
        {
            layer.SetActive(true);
            layer.transform.Find("LoadingLogoImage").gameObject.SetActive(true);
            progressText.gameObject.SetActive(true);
            SetTarget(0f);
        }

        /// <summary>Loading progress, 0 to 1.</summary>
        public void SetTarget(float value)
        {
            Target = Mathf.Clamp01(value);
            progressText.text = Mathf.RoundToInt(Target * 100) + "%";
        }

        /// <summary>Loading is over: the login stage takes over the layer.</summary>
        public void OnEnterLogin()
        {
            progressText.gameObject.SetActive(false);
            if (tipPanel != null) tipPanel.SetActive(false);
        }

        /// <summary>A message over the loading screen; its button calls onConfirm.</summary>
        public void ShowTipPanel(string text, Action onConfirm)
        {
            if (tipPanel == null)
            {
                tipPanel = Child(layer, "TipPanel");
                tipText = Child(tipPanel, "Text").AddComponent<Text>();
                GameObject btn = Child(tipPanel, "ConfirmBtn");
                btn.AddComponent<Image>();
                btn.AddComponent<Button>();
                EventTriggerListener.BindClicked(btn, go =>
                {
                    tipPanel.SetActive(false);
                    if (tipAction != null) tipAction();
                });
            }
            tipText.text = text;
            tipAction = onConfirm;
            tipPanel.SetActive(true);
        }
    }
}

namespace IxroLia.UI
{
    /// <summary>
    /// GameLoadingPanel.Show modes besides 1 (enter a level) and 2 (back to the hall): COMIC only
    /// covers the screen, the caller changes the stage itself.
    /// </summary>
    public enum LoadingPanelType
    {
        COMIC = 3
    }
}
