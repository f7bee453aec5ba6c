/*
 * Measures the round-trip time to an IP address with Unity's Ping. SetPing supplies the address, a
 * timeout in seconds and the callback, and must run before StartPing. StartPing reports -1 at once
 * when the device has no network. Otherwise PingConnect polls every 0.1 seconds and reports either
 * -1 on timeout or the measured time in milliseconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class PingTool : MonoBehaviour
{
    private string m_Ip;
    private int m_Timeout;
    private Action<int> m_CallBack;
    private bool m_IsPing = false;

    public void SetPing(string ip, int timeout, Action<int> callBack)
    {
        m_Ip = ip;
        m_Timeout = timeout;
        m_CallBack = callBack;
    }

    public void StartPing()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaCarrierDataNetwork:
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                StopCoroutine(PingConnect());
                StartCoroutine(PingConnect());
                break;
            case NetworkReachability.NotReachable:
            default:
                if (m_CallBack != null)
                {
                    m_CallBack(-1);
                }
                break;
        }
    }

    private IEnumerator PingConnect()
    {
        // m_IsPing keeps a second coroutine from starting while one is active or still waiting out
        // its timeout.
        if (m_IsPing)
        {
            yield break;
        }
        Ping ping = new Ping(m_Ip);
        float addTime = 0f;
        m_IsPing = true;
        while (!ping.isDone)
        {
            yield return new WaitForSeconds(0.1f);
            addTime += 0.1f;
            // addTime grows by 0.1 per poll, so with a timeout of 2 the ping gives up after
            // roughly 20 polls.
            if (addTime > m_Timeout)
            {
                if (m_CallBack != null)
                {
                    m_CallBack(-1);
                }
                m_IsPing = false;
                yield break;
            }
        }
        if (ping.isDone)
        {
            if (m_CallBack != null)
            {
                m_CallBack(ping.time);
            }
            // The flag stays set until the full timeout has passed. A reply after 0.3 seconds with
            // a timeout of 2 blocks new pings for another 1.7 seconds.
            if (addTime < m_Timeout)
            {
                yield return new WaitForSeconds(m_Timeout - addTime);
            }
            m_IsPing = false;
            yield return null;
        }
    }
}
