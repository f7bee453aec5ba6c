/*
 * Caches AudioClips in memory by name and hands them out through callbacks. GetSoundClip answers
 * at once from the cache. On a miss it queues the callback under the name and starts an
 * asynchronous asset-bundle load, and OnLoadClipCompleted stores the clip, then invokes and clears
 * the callbacks queued under the loaded asset's Name. SaveClipByName inserts clips obtained
 * elsewhere. Both insert paths evict one entry, the one with the oldest m_LastActiveTime, once the
 * count exceeds SoundManager.MaxClipCount.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using DG.Tweening;


namespace IxroLia{
	public class SoundClip
	{
		public string Tag;
		public AudioClip Clip;
		public AudioSource AudioSource;
		public float Volume;

		//记录上次播放该音频的时间
		public float m_LastActiveTime = 0;

		public SoundClip(string tag, AudioClip clip, float activeTime)
		{
			Clip = clip;
			Tag = tag;
			m_LastActiveTime = activeTime;
                
		}

		public void SetAudioSource(AudioSource source)
		{
			AudioSource = source;
		}

		public void SetVolume(float value)
		{
			Volume = value;
		}

	}

	//声音资源的缓存池
	public class SoundClipPools
	{
		private Dictionary<string, SoundClip> m_SoundClipMap = new Dictionary<string, SoundClip>();

		public delegate void GetSoundClipDelegate(SoundClip soundClip);
		public Dictionary<string, GetSoundClipDelegate> tag2DeleDict = new Dictionary<string, GetSoundClipDelegate>();

		/// <summary>
		/// 根据tag获取声音资源
		/// </summary>
		/// <returns>The sound clip.</returns>
		public void GetSoundClip(string tag, GetSoundClipDelegate callBack)
		{

			if (string.IsNullOrEmpty(tag))
			{
				return;
			}
			string path = tag.ToLower();
			// The cache and waiter key is the tag cut at its last dot, so "Hit.mp3" gives "Hit",
			// while the load itself uses the lowercased full tag.
			string sClip = tag.Substring(0, tag.LastIndexOf('.'));
			if (m_SoundClipMap.ContainsKey(sClip))
			{
				// Refreshing the time on every hit keeps often played clips away from eviction.
				m_SoundClipMap[sClip].m_LastActiveTime = Time.realtimeSinceStartup;
				if (callBack != null)
				{
					callBack(m_SoundClipMap[sClip]);
				}

			}
			else
			{

				//判断缓冲池是否满
				if (m_SoundClipMap.Count > SoundManager.MaxClipCount)
				{
					RemoveLastUnUsedClip();
				}
                
				//直接异步加载文件
				if (tag2DeleDict.ContainsKey(sClip))
				{
					// Requests for a clip that is still loading are chained into one multicast
					// delegate, so every waiting caller is answered when the load completes; a new
					// load call is still issued on each miss.
					tag2DeleDict[sClip] += callBack;
				}
				else
				{
					tag2DeleDict.Add(sClip, callBack);
				}


                AssetBundleManager.GetInstance().LoadAssetAsyncByName(path, OnLoadClipCompleted);

			}
		}

		private void OnLoadClipCompleted(AssetBundleData data)
		{
            string name = data.Name;
            AudioClip clip = data.getAsset<AudioClip>(data.Name);
            if (clip == null)
            {
                Logger.LogError(string.Format("工程内没有声音文件{0}", name));
                return;
            }

            SoundClip soundClip = new SoundClip(name, clip, Time.realtimeSinceStartup);
            //缓存资源
            if (!m_SoundClipMap.ContainsKey(soundClip.Tag.ToString()))
            {
                m_SoundClipMap.Add(soundClip.Tag.ToString(), soundClip);
            }

            //异步通知
            if (tag2DeleDict.ContainsKey(name))
            {
                GetSoundClipDelegate _delegate = tag2DeleDict[name];
                if (_delegate != null)
                {
                    _delegate(soundClip);
                }

                _delegate = null;

                // Removing the entry means a later miss for this name starts a fresh waiter list.
                tag2DeleDict.Remove(name);

            }


		}

		/// <summary>
		/// 向缓冲池中添加asset
		/// </summary>
		/// <param name="clip"></param>
		public void SaveClipByName(string clipName, AudioClip clip)
		{
			if (m_SoundClipMap.ContainsKey(clipName))
			{
				return;
			}

			//先移除长时间没用的资源
			if (m_SoundClipMap.Count > SoundManager.MaxClipCount)
			{
				RemoveLastUnUsedClip();
			}

			//没有的话创建新的
			SoundClip sClip = new SoundClip(clipName, clip, Time.realtimeSinceStartup);
			m_SoundClipMap.Add(clipName, sClip);
				
		}

		public void RemoveLastUnUsedClip()
		{
			var allValues = m_SoundClipMap.Values;

			//找到最后一次激活时间最久的
			float minTime = 9999999;
			string tag = "";
			foreach (var v in allValues)
			{
				if (minTime > v.m_LastActiveTime)
				{
					tag = v.Tag.ToString();
					minTime = v.m_LastActiveTime;
				}

			}
			m_SoundClipMap.Remove(tag);

		}


		public void ForceRemoveClipByName(string name)
		{
			if (!string.IsNullOrEmpty(name))
			{
				if (m_SoundClipMap.ContainsKey(name))
				{
					m_SoundClipMap.Remove(name);
				}
			}
		}

	}
}
