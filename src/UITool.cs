/*
 * Static helpers shared by UI panels. They swap sprites and textures loaded by name from the asset
 * bundle manager, instantiate prefabs under a parent, and build numbers out of digit images. They
 * also format counts, durations and timestamps into display strings and show error tips looked up
 * by code. The three formatters that read TimeUtil.GetServerTime share one static string buffer,
 * reset on entry. The digit and money helpers call ChangeImage and CreateAndSetParent, then force
 * their layout components to recompute at once so sizes are right in the same frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxroLia {
	public static class UITool {
		/// <summary>
		/// Selects the output pattern in GetDateByTimeStamp; a value outside these cases yields an
		/// empty string.
		/// </summary>
		public enum EDataTimeFormat {
			EDataTimeFormat_0 = 0, //MM/dd/yyyy HH:mm:ss
			EDataTimeFormat_1 = 1, //yyyy/MM/dd
			EDataTimeFormat_2 = 2, //HH:mm:ss
			EDataTimeFormat_3 = 3, //MM.dd
			EDataTimeFormat_4 = 4, //MM月dd日 HH:mm
			EDataTimeFormat_5 = 5, //yyyy.MM.dd
			EDataTimeFormat_6 = 6, //HH:mm:ss
		}

		/// <summary>
		/// Only coins and the diamond item have icons; every other type returns an empty string.
		/// </summary>
		public static string GetItemIconName(EItemType type) {
			switch (type) {
			case EItemType.Coins:
				return "icon_gold.png";
			case EItemType.FakeDiamond:
				return "icon_diamond.png";
			}
			return "";
		}

		/// <summary>
		/// The ".jpg" suffix is appended only when missing, so "bg" and "bg.jpg" load the same
		/// asset. If loading fails, the image keeps its current sprite.
		/// </summary>
		public static void ChangeJPGImage (Image image, string name) {
			if (!name.EndsWith (".jpg")) {
				name += ".jpg";
			}
			var sprite= AssetBundleManager.GetInstance().LoadAsset(name,typeof(Sprite),false)as Sprite;
			if (sprite != null) {
				image.sprite = sprite;
			}
		}

		/// <summary>
		/// Same approach with ".png", e.g. "icon_gold" becomes "icon_gold.png".
		/// </summary>
		public static void ChangeImage (Image image, string name) {
			if (!name.EndsWith (".png")) {
				name += ".png";
			}
			var sprite= AssetBundleManager.GetInstance().LoadAsset(name,typeof(Sprite),false)as Sprite;
			if (sprite != null) {
				image.sprite = sprite;
			}
		}

		/// <summary>
		/// Loaded with no type filter and cast to Texture, so an asset of another type leaves the
		/// texture unchanged.
		/// </summary>
		public static void ChangeImage (RawImage image, string name) {
			if (!name.EndsWith (".png")) {
				name += ".png";
			}
			var texture = AssetBundleManager.GetInstance().LoadAsset(name,null,false)as Texture;
			if (texture != null) {
				image.texture = texture;
			}
		}

		/// <summary>
		/// SetParent with worldPositionStays false keeps the prefab's local position and rotation
		/// relative to the new parent; scale is then forced to one. A null prefab logs an error and
		/// returns null.
		/// </summary>
		public static GameObject CreateAndSetParent (GameObject childprefab, Transform parent) {
			if (childprefab == null) {
				Logger.LogError ("The childPrefab is null!");
				return null;
			}
			var go = GameObject.Instantiate (childprefab);
			go.transform.SetParent (parent, false);
			go.transform.localScale = Vector3.one;
			return go;
		}

		/// <summary>
		/// Loads the prefab by resource name through the bundle manager; a failed load logs the
		/// same error and returns null.
		/// </summary>
		public static GameObject CreateAndSetParent (string childRes, Transform parent) {
			var prefab = AssetBundleManager.GetInstance ().LoadAsset (childRes, null, false) as GameObject;
			var go = prefab != null ? GameObject.Instantiate (prefab) : null;
			if (go == null) {
				Logger.LogError ("The childPrefab is null!");
				return null;
			}
			go.transform.SetParent (parent, false);
			go.transform.localScale = Vector3.one;
			return go;
		}

		/// <summary>
		/// Destroy takes effect at the end of the frame, so destroyed children still count in
		/// childCount until then.
		/// </summary>
		public static void ClearChildren (Transform transform) {
			for (int i = transform.childCount - 1; i > -1; i--) {
				GameObject.Destroy (transform.GetChild (i).gameObject);
			}
		}

		//----------------------------------------
		// 钻石数量格式化
		//小于1万显示原始数字，否则返回值: 数量+"万" , 若万之后前两位有一位不为零且万位数小于10, 则显示万后面的前两位的数
		//----------------------------------------
		public static string FormatDiamondMoney (int count) {
			if (count <= 9999) {
				return count.ToString ();
			} else {
				// Splits the digit string four places from the right. For "54321" the integer part
				// is "5" and the next two digits "43" give "5.43万". "50012" gives "5万" because
				// those digits are "00", and "123456" gives "12万" because the integer part is ten
				// or more. Digits past the second are dropped, not rounded.
				string number = StrTools.GetNumStr (count);
				int len = number.Length - 4;
				string IntegerPart = number.Substring (0, len);
				string DecimalPart = number.Substring (len, 2);
				if (DecimalPart.Equals ("00")) {            //取整数
					return string.Format ("{0}万", IntegerPart);
				} else if (int.Parse (IntegerPart) >= 10) { //不取小数
					return string.Format ("{0}万", IntegerPart);
				} else {
					return string.Format ("{0}.{1}万", IntegerPart, DecimalPart);
				}
			}
		}

		//------------------------------------------
		// 格式化日时分格式: 时：分：秒。
		//  totalSeconds: 秒
		//  seperator:分格式
		//  余钟数大于等于一天时直接由天做单位。
		//------------------------------------------
		public static string FormatTimeLeft (int totalSeconds, string seperator = ":", bool isAddSurplus = false) {
			if (totalSeconds >= TimeUtil.SECOND_PERDAY) {
				// Days are rounded up, so one second over SECOND_PERDAY shows two days.
				int day = Mathf.CeilToInt (totalSeconds / (float)TimeUtil.SECOND_PERDAY);
				if (isAddSurplus) {
					return string.Format ("剩余{0}天", day);
				} else {
					return string.Format ("{0}天", day);
				}
			}
			// Below the day threshold each field is zero-padded to two digits and the hour field
			// is dropped when zero, giving "mm:ss" or "hh:mm:ss" with the given separator.
			int hours = (int)(totalSeconds * 1.0f / TimeUtil.SECOND_PERHOUR);
			string hourString = hours >= 10 ? hours.ToString () : "0" + hours;
			int minutes = (int)(totalSeconds * 1.0f / TimeUtil.SECOND_PERMINUTE) % 60;
			string minutesString = minutes >= 10 ? minutes.ToString () : "0" + minutes;
			int seconds = totalSeconds % TimeUtil.SECOND_PERMINUTE;
			string secondsString = seconds >= 10 ? seconds.ToString () : "0" + seconds;
			if (hours == 0)
				return string.Format ("{0}{1}{2}", minutesString, seperator, secondsString);
			else
				return string.Format ("{0}{1}{2}{3}{4}", hourString, seperator, minutesString, seperator, secondsString);
		}

		/// <summary>
		/// Seconds are discarded and the hour count always appears, even as "0小时"; minutes appear
		/// only when above zero.
		/// </summary>
		public static string FormatTimeLeftOnlyHour (int totalSeconds) {
			int hours = (int)(totalSeconds * 1.0f / TimeUtil.SECOND_PERHOUR);
			int minutes = (int)(totalSeconds * 1.0f / TimeUtil.SECOND_PERMINUTE) % 60;
			string result = hours.ToString () + "小时";
			if (minutes > 0) {
				result = result + minutes.ToString () + "分钟";
			}
			return result;
		}

		/// <summary>
		/// No padding: 3725 seconds yields "1:2:5".
		/// </summary>
		public static string FormatTimeLeftTip (int totalSeconds) {
			int hours = (int)(totalSeconds * 1.0f / 60f / 60f);
			string hourString = hours.ToString ();
			int minutes = (int)(totalSeconds * 1.0f / 60f) % 60;
			string minutesString = minutes.ToString ();
			int seconds = totalSeconds % 60;
			string secondsString = seconds.ToString ();
			return string.Format ("{0}:{1}:{2}", hourString, minutesString, secondsString);
		}

		/// <summary>
		/// Shows only two fields: hours and minutes once an hour is reached, otherwise minutes and
		/// seconds. 3725 gives "01:02" and 125 gives "02:05".
		/// </summary>
		public static string FormatTimeLeftFourTip (int totalSeconds) {
			int hours = (int)(totalSeconds * 1.0f / 60f / 60f);
			string hourString = hours >= 10 ? hours.ToString () : "0" + hours;
			int minutes = (int)(totalSeconds * 1.0f / 60f) % 60;
			string minutesString = minutes >= 10 ? minutes.ToString () : "0" + minutes;
			int seconds = totalSeconds % 60;
			string secondsString = seconds >= 10 ? seconds.ToString () : "0" + seconds;
			if (hours > 0) {
				return string.Format ("{0}:{1}", hourString, minutesString);
			} else {
				return string.Format ("{0}:{1}", minutesString, secondsString);
			}
		}

		/// <summary>
		/// Negative input is clamped to zero, and whole hours are folded into the minute count, so
		/// 1 hour 2 minutes 5 seconds becomes 62 minutes followed by the seconds.
		/// </summary>
		public static string FormatTimeLeftWithOurHour (int totalSeconds, string seperator = ":") {
			if (totalSeconds < 0)
				totalSeconds = 0;
			int totalhours = (int)(totalSeconds * 1.0f / 60 / 60);
			int minutes = totalhours * 60 + (int)(totalSeconds * 1.0f / 60) % 60;
			string minutesString = minutes >= 10 ? minutes.ToString () : "0" + minutes;
			int seconds = totalSeconds % TimeUtil.SECOND_PERMINUTE;
			string secondsString = seconds >= 10 ? seconds.ToString () : "0" + seconds;
			return string.Format ("{0}{1}{2}", minutesString, seperator, secondsString);

		}

		/// <summary>
		/// Shared buffer reset at the start of each of the three timestamp formatters below; only
		/// the returned value should be used.
		/// </summary>
		static string tempStr = string.Empty;

		/// <summary>
		/// Counts down from server time to timeStamp. Each unit appears only when above zero, so
		/// 3725 seconds left gives "1hour 2min 5s  ", and a stamp already past gives an empty
		/// string.
		/// </summary>
		public static string FormatRemainTime (long timeStamp) {
			tempStr = string.Empty;
			int timer = (int)(timeStamp - TimeUtil.GetServerTime ());
			int h = timer / TimeUtil.SECOND_PERHOUR;
			int r = timer % TimeUtil.SECOND_PERHOUR;
			//处理小时
			if (h > 0) {
				tempStr = string.Format ("{0}hour ", h);

			}
			int m = r / 60;
			r = r % 60;
			//处理分钟
			if (m > 0) {
				tempStr = string.Format ("{0}{1}min ", tempStr, m);
			}
			//处理秒
			int s = r % 60;

			if (s > 0) {
				tempStr = string.Format ("{0}{1}s  ", tempStr, s);
			}
			return tempStr;
		}

		/// <summary>
		/// Seconds are dropped, except that when under a minute remains it shows "1分钟" instead of
		/// nothing; a past stamp still yields an empty string.
		/// </summary>
		public static string FormatRemainTimeWithoutSecond (long timeStamp) {
			tempStr = string.Empty;
			int timer = (int)(timeStamp - TimeUtil.GetServerTime ());
			int h = timer / TimeUtil.SECOND_PERHOUR;
			int r = timer % TimeUtil.SECOND_PERHOUR;
			//处理小时
			if (h > 0) {
				tempStr = string.Format ("{0}小时 ", h);
			}
			int m = r / 60;
			r = r % 60;
			//处理分钟
			if (m > 0) {
				tempStr = string.Format ("{0}{1}分钟 ", tempStr, m);
			}
			if (h <= 0 && m <= 0 && r > 0) {
				tempStr = "1分钟";
			}
			return tempStr;
		}

		/// <summary>
		/// Treats timeStamp as a duration in seconds and floors to whole days, without reading
		/// server time: 90000 gives 1.
		/// </summary>
		public static int FormatRemainTimeDay (long timeStamp) {
			int day = (int)(Mathf.Floor (timeStamp / 86400f));
			return day;
		}


		/// <summary>
		/// Shows elapsed time since timeStamp in the largest whole unit: 25 hours shows 1天以前, 90
		/// minutes shows 1小时以前, and under a minute shows 刚刚. A stamp in the future makes the
		/// elapsed time negative, which also ends at 刚刚.
		/// </summary>
		public static string FormatTime4Guild (long timeStamp) {
			tempStr = string.Empty;
			int timer = (int)(TimeUtil.GetServerTime () - timeStamp);
			int h = timer / 60 / 60;
			if (h >= 24) {
				tempStr = string.Format ("{0}天以前", h / 24);
			} else if (h >= 1) {
				tempStr = string.Format ("{0}小时以前", h);
			} else {
				//处理分钟
				int m = timer / 60 % 60;
				if (m < 1) {
					tempStr = string.Format ("刚刚");
				} else {
					tempStr = string.Format ("{0}分钟以前", m);
				}
			}
			return tempStr;
		}

		/// <summary>
		/// Starts from the Unix epoch converted to the device's local time zone, then adds stamp
		/// seconds. Formats 0 and 2 come from the current culture's default patterns.
		/// </summary>
		public static string GetDateByTimeStamp (int stamp, EDataTimeFormat time_format) {
			DateTime dt = DateTime.MinValue;
			dt = TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1, 0, 0, 0, 0)).AddSeconds (stamp);
			string tmpStr = "";
			switch (time_format) {
			case EDataTimeFormat.EDataTimeFormat_0:
				tmpStr = dt.ToString ();
				break;
			case EDataTimeFormat.EDataTimeFormat_1:
				tmpStr = dt.ToString ("yyyy/MM/dd");
				break;
			case EDataTimeFormat.EDataTimeFormat_2:
				tmpStr = dt.ToLongTimeString ();
				break;
			case EDataTimeFormat.EDataTimeFormat_3:
				tmpStr = dt.ToString ("MM.dd");
				break;
			case EDataTimeFormat.EDataTimeFormat_4:
				tmpStr = dt.ToString ("MM月dd日 HH:mm");
				break;
			case EDataTimeFormat.EDataTimeFormat_5:
				tmpStr = dt.ToString ("yyyy.MM.dd");
				break;
			case EDataTimeFormat.EDataTimeFormat_6:
				tmpStr = dt.ToString ("HH:mm:ss");
				break;

			}
			return tmpStr;
		}
		/// <summary>
		/// 根据错误码弹出对应的提示
		/// </summary>
		/// <param name="errorCode"></param>
		public static void ShowErrorTip (int errorCode) {
			// An error code with no config entry shows nothing.
			ConfErrorCode conf = ConfErrorCode.Get (errorCode);
			if (null != conf)
				SimpleTipPanel.Show (conf.clientStr);
		}

		/// <summary>
		/// The config string is a format template whose {0}, {1} placeholders are filled from strs
		/// in order.
		/// </summary>
		public static void ShowErrorTip (int errorCode, params string[] strs) {
			ConfErrorCode conf = ConfErrorCode.Get (errorCode);
			if (null != conf) {
				string str = string.Format (conf.clientStr, strs);
				SimpleTipPanel.Show (str);
			}
		}

		/// <summary>
		/// Null objects are ignored, and SetActive is called only when the state actually changes.
		/// </summary>
		public static void SetGoActive (bool active, GameObject go) {
			if (go == null || go.activeSelf == active) {
				return;
			}
			go.SetActive (active);
		}

		public static void SetGoActive (bool active, params GameObject[] gameObjects) {
			foreach (GameObject go in gameObjects) {
				SetGoActive (active, go);
			}
		}

		/// <summary>
		/// activeSelf ignores parents, so an object under an inactive parent still counts as valid.
		/// </summary>
		public static bool Validity (GameObject root) {
			return root != null && root.activeSelf;
		}

		/// <summary>
		/// The scale is the screen aspect ratio times 1.7787; a 1080×1920 portrait screen gives
		/// about 1.0. Multipliers are changed in place, so calling this twice on the same systems
		/// compounds the scaling.
		/// </summary>
		public static void SuitUIPs (ParticleSystem[] ps) {
			float scale = Screen.width * 1.7787f / Screen.height;
			foreach (ParticleSystem p in ps) {
				ParticleSystem.MainModule main = p.main;
				if (main.startSize3D) {
					main.startSizeXMultiplier *= scale;
					main.startSizeYMultiplier *= scale;
					main.startSizeZMultiplier *= scale;
				} else {
					main.startSizeMultiplier *= scale;
				}
			}
		}

		/// <summary>
		/// n is in hundredths: 1234 gives "12.34", 1230 gives "12.3" and 1200 gives "12". The N
		/// format also inserts the current culture's group separators, e.g. 123456 gives "1,234.56"
		/// where commas group digits.
		/// </summary>
		public static string GetHundredStr (int n) {
			if (n % 10 > 0) {
				return string.Format ("{0:N2}", n / 100f);
			}
			if (n % 100 > 0) {
				return string.Format ("{0:N1}", n / 100f);
			}
			return (n / 100).ToString ();
		}

		/// <summary>
		/// numParent's first child is the template digit, so at least one child must exist.
		/// Children are cloned until there is one per character, and all are hidden. The first
		/// number.Length are then shown with sprite numType plus the character, e.g. "num_" and '7'
		/// load "num_7.png". The size fitter defaults to numParent's own and is run at once.
		/// </summary>
		public static void ChangeNum (Transform numParent, string number, string numType, ContentSizeFitter sizeFitter = null) {
			if (sizeFitter == null) {
				sizeFitter = numParent.GetComponent<ContentSizeFitter> ();
			}
			GameObject numPrefab = numParent.GetChild (0).gameObject;
			if (numParent.childCount < number.Length) {
				int missingCount = number.Length - numParent.childCount;
				for (int i = 0; i < missingCount; i++) {
					CreateAndSetParent (numPrefab, numParent);
				}
			}
			foreach (Transform t in numParent) {
				t.gameObject.SetActive (false);
			}
			for (int i = 0; i < number.Length; i++) {
				Transform num = numParent.GetChild (i);
				num.gameObject.SetActive (true);
				Image numImage = num.GetComponent<Image> ();
				ChangeImage (numImage, numType + number [i]);
				numImage.SetNativeSize ();
			}
			sizeFitter.SetLayoutHorizontal ();
			sizeFitter.SetLayoutVertical ();
		}

		/// <summary>
		/// Uses the same split as FormatDiamondMoney, but the unit image stands in for the "万"
		/// suffix and is hidden at 9999 or below. The unit's parent must hold a
		/// HorizontalLayoutGroup, which is laid out again immediately.
		/// </summary>
		public static void FormatMoneyUIUnit (Text txt, Image unit, int count) {
			var layout = unit.transform.parent.GetComponent<HorizontalLayoutGroup> ();

			if (count <= 9999) {
				txt.text = count.ToString ();
				unit.gameObject.SetActive (false);

			} else {
				unit.gameObject.SetActive (true);
				string number = StrTools.GetNumStr (count);
				int len = number.Length - 4;
				string IntegerPart = number.Substring (0, len);
				string DecimalPart = number.Substring (len, 2);
				if (DecimalPart.Equals ("00")) {            //取整数
					txt.text = string.Format ("{0}", IntegerPart);
				} else if (int.Parse (IntegerPart) >= 10) { //不取小数
					txt.text = string.Format ("{0}", IntegerPart);
				} else {
					txt.text = string.Format ("{0}.{1}", IntegerPart, DecimalPart);
				}
			}
			layout.SetLayoutHorizontal ();
			layout.SetLayoutVertical ();
		}

		/// <summary>
		/// Creates missing children from artNumPrefab or hides surplus ones, then names each
		/// visible child by its index. Each character is doubled in the sprite name, so prefix
		/// "art_" and digit '3' load "art_33.png".
		/// </summary>
		public static void FormatArtNum (GameObject artNumPrefab, string artNumPrefix, HorizontalLayoutGroup layout, string num) {
			int count = layout.transform.childCount;
			if (count < num.Length) {
				for (int i = count; i < num.Length; i++) {
					CreateAndSetParent (artNumPrefab, layout.transform);
				}
			} else {
				for (int i = num.Length; i < count; i++) {
					layout.transform.GetChild (i).gameObject.SetActive (false);
				}
			}
			for (int i = 0; i < num.Length; i++) {
				var t = layout.transform.GetChild (i).GetComponent<Image> ();
				t.gameObject.name = i.ToString ();
				t.gameObject.SetActive (true);
				string picName = string.Format (artNumPrefix + "{0}{1}", num [i], num [i]);
				ChangeImage (t, picName);
				t.SetNativeSize ();
			}
			layout.SetLayoutHorizontal ();
			layout.SetLayoutVertical ();
		}

		/// <summary>
		/// 递归设置是否允许射线穿透
		/// </summary>
		/// <param name="mgameobject">Mgameobject.</param>
		/// <param name="isRaycast">If set to <c>true</c> is can raycast.</param>
		public static void SetIsRaycastTarget (GameObject mgameobject, bool isRaycast) {
			// Without includeInactive, inactive descendants are skipped and keep their current
			// setting.
			MaskableGraphic[] children = mgameobject.GetComponentsInChildren<MaskableGraphic> (); // include itself
			for (int i = 0; i < children.Length; i++) {
				children [i].raycastTarget = isRaycast;
			}
		}
	}
}
