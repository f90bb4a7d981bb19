/*
 * Keeps a registry of named UnityEvents so callers can subscribe actions, wire events to UI
 * buttons and fire them by name without holding references to each other. Each name maps to a
 * BDData entry that holds the event, the object that registered it with its runtime type, and
 * readable descriptions of the current subscribers. Subscribing to an unknown name registers it
 * first. Unsubscribing, button wiring and GetEventInvoke all expect the name to exist already.
 * Every change is reported through the message callback given to the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Менеджер вызова методов через события.
/// </summary>
public class CMenu
{
    /// <summary>
    /// Per-event record. The UnityEvent and the subscriber list are created once in the constructor
    /// and never reassigned, so the same event instance backs every listener and button hookup.
    /// </summary>
    public class BDData
    {
        public BDData(UnityEngine.Object registrator)
        {
            this.registrator = new KeyValuePair<UnityEngine.Object, Type>(registrator, registrator.GetType());
            uevent = new UnityEvent();
            subscribers = new List<string>();
        }

        public KeyValuePair<UnityEngine.Object, Type> registrator { get; private set; }
        public UnityEvent uevent { get; private set; }
        /// <summary>
        /// Subscriber descriptions are plain strings, so removal only matches text built exactly as
        /// on subscribe; List.Remove drops just the first equal entry.
        /// </summary>
        public List<string> subscribers { get; private set; }

        public void AddSubscriber(string subscriber)
        {
            subscribers.Add(subscriber);
        }

        public void RemoveSubscriber(string subscriber)
        {
            subscribers.Remove(subscriber);
        }

        public void AddListener(UnityAction action)
        {
            uevent.AddListener(action);
        }

        public void RemoveListener(UnityAction action)
        {
            uevent.RemoveListener(action);
        }
    }

    /// <summary>
    /// Сброс сообщений с менеджера события.
    /// </summary>
    private Action<string> messageOutput;

    #region DATA

    /// <summary>
    /// Доступные события.
    /// </summary>
    private Dictionary<string, BDData> dicEvents;

    #endregion DATA

    #region CONSTRUCTOR

    /// <summary>
    /// Создает Callback менеджер по умолчанию.
    /// </summary>
    public CMenu()
    {
        dicEvents = new Dictionary<string, BDData>();
        // A no-op callback lets every method call messageOutput without a null check.
        messageOutput = (msg) => { return; };
    }

    /// <summary>
    /// Создает Callback менеджер с вызовом метода для сообщений.
    /// </summary>
    /// <param name="messageOutput">Метод, вызываемый для обработки сообщений.</param>
    public CMenu(Action<string> messageOutput)
    {
        dicEvents = new Dictionary<string, BDData>();
        this.messageOutput = messageOutput;
    }

    #endregion

    #region API

    /// <summary>
    /// Регистрация события.
    /// </summary>
    /// <param name="eventName">Имя события.</param>
    /// <param name="registrator">Создатель события.</param>
    public void RegisterEvent(string eventName, UnityEngine.Object registrator)
    {
        // A duplicate name keeps the first entry and its registrator, and only a message is sent.
        if (!dicEvents.ContainsKey(eventName))
        {
            messageOutput($"Created event with name \"{eventName}\".");
            dicEvents.Add(eventName, new BDData(registrator));
            return;
        }
        else
        {
            messageOutput($"Event with name \"{eventName}\" alredy exist.");
            return;
        }
    }

    public void SubscribeOnEvent(string eventName, UnityAction action, UnityEngine.Object subscriber)
    {
        if (!dicEvents.ContainsKey(eventName))
        {
            // An event created this way gets the subscriber as its registrator.
            RegisterEvent(eventName, subscriber);
        }
        dicEvents[eventName].AddListener(action);
        // The description format is "subscriber: ReflectedType.Method()"; UnsubscribeFromEvent
        // rebuilds the same string to remove it.
        dicEvents[eventName].AddSubscriber($"{subscriber}: {action.Method.ReflectedType}.{action.Method.Name}()");
        messageOutput($"Action \"{action.ToString()}\" attached to event \"{eventName}\".");
    }

    public void UnsubscribeFromEvent(string eventName, UnityAction action, UnityEngine.Object subscriber)
    {
        // Indexing throws KeyNotFoundException when the name was never registered.
        dicEvents[eventName].RemoveListener(action);
        dicEvents[eventName].RemoveSubscriber($"{subscriber}: {action.Method.ReflectedType}.{action.Method.Name}()");
        messageOutput($"Action \"{action.ToString()}\" detached from event \"{eventName}\".");
    }

    public void AttachEventToButton(string eventName, Button button)
    {
        // The entry's Invoke is the button listener; DetachEventFromButton can remove it because a
        // delegate to the same event instance and method compares equal.
        button.onClick.AddListener(dicEvents[eventName].uevent.Invoke);
        messageOutput($"Event \"{eventName}\" attached to button \"{button.name}\".");
    }

    public void DetachEventFromButton(string eventName, Button button)
    {
        button.onClick.RemoveListener(dicEvents[eventName].uevent.Invoke);
        messageOutput($"Event \"{eventName}\" detached from button \"{button.name}\".");
    }

    public UnityAction GetEventInvoke(string eventName)
    {
        return dicEvents[eventName].uevent.Invoke;
    }

    public Dictionary<string, BDData> GetEventsDB()
    {
        // Returns the live dictionary, so changes the caller makes to it affect this manager.
        return dicEvents;
    }

    #endregion
}
