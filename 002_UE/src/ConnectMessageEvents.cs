using UnityEngine.Events;
using System;
using System.Collections.Generic;
/// <summary>
/// define socket received data event
/// </summary>

public abstract class ConnectEventData
{
    public Int16 m_opCode;
}

/// <summary>
/// 网络通信 事件监听;
/// </summary>
public static class ConnectMessageEvents
{
    static UnityEvent UpdateMapEvent;
    static Dictionary<Int16, SocketMessageBaseEvent<ConnectEventData>> m_dataEventDictionary;
    static Dictionary<Int16, SocketConnectBaseEvent> m_connectDataEventDictionary;

    /// <summary>
    /// initialize all socket event
    /// </summary>


    static void Init()
    {
        m_dataEventDictionary = new Dictionary<Int16, SocketMessageBaseEvent<ConnectEventData>>();
        m_connectDataEventDictionary = new Dictionary<Int16, SocketConnectBaseEvent>();
        if (UpdateMapEvent == null) UpdateMapEvent = new UnityEvent();
    }
    #region 更新 地图

    /// <summary>
    /// Replaces any earlier listener, so only one map-update callback is held at a time.
    /// </summary>
    public static void StartUpdateMapListening(UnityAction action)
    {
        if (UpdateMapEvent == null)
        {
            UpdateMapEvent = new UnityEvent();
        }
        UpdateMapEvent.RemoveAllListeners();
        UpdateMapEvent.AddListener(action);
    }

    public static void TriggerUpdateMapListening()
    {
        if (UpdateMapEvent == null)
        {
            UpdateMapEvent = new UnityEvent();
        }
        // One-shot: listeners are dropped on every invoke, so callers must re-register before
        // every update.
        UnityEvent current = UpdateMapEvent;
        UpdateMapEvent = new UnityEvent();
        current.Invoke();
    }

    public static void RemoveUpdateMapListening()
    {
        if (UpdateMapEvent == null)
        {
            UpdateMapEvent = new UnityEvent();
        }
        UpdateMapEvent.RemoveAllListeners();
    }
    #endregion

    /// <summary>
    /// add a unity event's listener.if it is no this event will be create
    /// </summary>


    #region Message Models
    public static void StartDataListening(Int16 opcode, UnityAction<ConnectEventData> action)
    {
        if (m_dataEventDictionary == null)
        {
            // Init recreates both dictionaries, so whichever registry is first
            // used also resets the other.
            Init();
        }
        if (action == null)
        {
            return;
        }
        SocketMessageBaseEvent<ConnectEventData> actions = null;
        // Each opcode keeps a single listener; registering again replaces the previous one instead
        // of adding to it.
        if (m_dataEventDictionary.TryGetValue(opcode, out actions))
        {
            actions.RemoveAllListeners();
            actions.AddListener(action);
        }
        else
        {
            actions = new SocketMessageBaseEvent<ConnectEventData>();
            actions.AddListener(action);
            m_dataEventDictionary.Add(opcode, actions);
        }

    }

    public static void StopDataListening(Int16 opcode)
    {
        if (m_dataEventDictionary != null)
        {
            SocketMessageBaseEvent<ConnectEventData> actions = null;
            if (m_dataEventDictionary.TryGetValue(opcode, out actions))
            {
                actions.RemoveAllListeners();
            }
        }
    }

    public static void RemoveDataListening(Int16 opcode)
    {
        // Unlike StopDataListening, this drops the entry entirely, so IsListeningDataEvent returns
        // false afterwards.
        if (m_dataEventDictionary != null && m_dataEventDictionary.ContainsKey(opcode))
        {
            m_dataEventDictionary.Remove(opcode);
        }
    }

    public static void StopAllDataListening()
    {
        if (m_dataEventDictionary != null)
        {
            foreach (var item in m_dataEventDictionary)
            {
                item.Value.RemoveAllListeners();
            }
        }
    }

    /// <summary>
    /// trigger a event once and then remove it from the dictionary
    /// </summary>
    /// <param name="data"></param>
    public static void TriggerDataEvent(ConnectEventData data)
    {
        if (m_dataEventDictionary != null)
        {
            SocketMessageBaseEvent<ConnectEventData> actions = null;
            if (m_dataEventDictionary.TryGetValue(data.m_opCode, out actions))
            {

                m_dataEventDictionary.Remove(data.m_opCode);
                // The entry is removed before invoking, so a handler may re-register the
                // same opcode during Invoke and keep receiving
                // later messages.
                actions.Invoke(data);
                // A later message with the same opcode is ignored until StartDataListening is
                // called again.
            }
        }
    }

    /// <summary>
    /// True even when the entry exists with all listeners stopped, since only the key is checked.
    /// </summary>
    public static bool IsListeningDataEvent(Int16 data)
    {
        if (m_dataEventDictionary != null && m_dataEventDictionary.ContainsKey(data))
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Connect Models
    public static void StartConnectListening(Int16 type, UnityAction<Int16> action)
    {
        if (m_connectDataEventDictionary == null)
        {
            // Calling Init here also discards all data listeners already registered.
            Init();
        }
        if (action == null)
        {
            return;
        }
        SocketConnectBaseEvent actions = null;
        if (m_connectDataEventDictionary.TryGetValue(type, out actions))
        {
            actions.RemoveAllListeners();
            actions.AddListener(action);
        }
        else
        {
            actions = new SocketConnectBaseEvent();
            actions.AddListener(action);
            m_connectDataEventDictionary.Add(type, actions);
        }

    }

    public static void StopConnectListening(Int16 type)
    {
        if (m_connectDataEventDictionary != null)
        {
            SocketConnectBaseEvent actions = null;
            if (m_connectDataEventDictionary.TryGetValue(type, out actions))
            {
                actions.RemoveAllListeners();
            }
        }
    }

    public static void RemoveConnectListening(Int16 type)
    {
        if (m_connectDataEventDictionary != null && m_connectDataEventDictionary.ContainsKey(type))
        {
            m_connectDataEventDictionary.Remove(type);
        }
    }

    public static void StopAllConnectListening()
    {
        if (m_connectDataEventDictionary != null)
        {
            foreach (var item in m_connectDataEventDictionary)
            {
                item.Value.RemoveAllListeners();
            }
        }
    }

    /// <summary>
    /// trigger a event once and then remove it from the dictionary
    /// </summary>
    /// <param name="data"></param>
    public static void TriggerConnectEvent(Int16 data)
    {
        if (m_connectDataEventDictionary != null)
        {
            SocketConnectBaseEvent actions = null;
            if (m_connectDataEventDictionary.TryGetValue(data, out actions))
            {

                // Same one-shot rule as for data events: the state's entry is dropped after its
                // single invoke.
                m_connectDataEventDictionary.Remove(data);
                actions.Invoke(data);
            }
        }
    }

    public static bool IsListeningConnectEvent(Int16 data)
    {
        if (m_connectDataEventDictionary != null && m_connectDataEventDictionary.ContainsKey(data))
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// An event that passes one message of type T to its listeners; used above with T =
    /// ConnectEventData.
    /// </summary>
    class SocketMessageBaseEvent<T> : UnityEvent<T>
    {

    }

    class SocketConnectBaseEvent : UnityEvent<Int16>
    {
    }
}
