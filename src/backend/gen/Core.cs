using Selvovan.NetCode.Serialization.Serializers;
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
namespace Selvovan.Standoff.Core
{
	public static class BinaryStreamExtensions
	{
		// Methods

		public static byte[] ToArray(this BinaryStream binaryStream) { return binaryStream.Buffer[..binaryStream.Length]; }

	}
	public static class DecimalExtensions
	{
		// Fields
		private static readonly Regex regexLocalizedDecimalN2;
		private static readonly Regex regexAllDigits;
		private static readonly Regex regexAllNotDigits;

		// Methods

		static DecimalExtensions() { }

	}
	public class EventPublisher
	{
		// Methods

		public static void Publish<T>(T @event) where T : BaseEvent { }

		public static void Subscribe<T>(Action<T> handler) where T : BaseEvent { }
	}
	public class Layers
	{
		// Fields
		public static bool UseBulletLayer;
		public static bool UseDynamicOcclusionLayer;
		public static bool UseDynamicOcclusionLayerAsVisibilityObstructorLayer;

		// Methods

		public static int GetBulletOrDefaultLayerMask() { return 0; }

		public static int GetDynamicOcclusionOrDefaultMask() { return 0; }

		public static string GetBulletOrDefaultLayerName() { return default; }

		public static string GetDynamicOcclusionOrDefaultLayerName() { return default; }

		public static string GetVisibilityObstructorOrDynamicOcclusionLayerName() { return default; }

		static Layers() { }
	}
	public class MessageBus : IMessageBus
	{
		// Nested Types
		private sealed class HandlerInfo<T> : IHandlerInfo
		{
			// Fields
			private readonly Action<Exception> _onCatchException;
			private readonly List<Action<T>> actions;
			private readonly List<Action<T>> removed;
			private bool invokeProcess;

			// Methods

			public HandlerInfo(Action<Exception> onCatchException) { _onCatchException = onCatchException; actions = new List<Action<T>>(); removed = new List<Action<T>>(); }

			public void Invoke(object value) { Invoke((T)value); }

			public void Add(Action<T> action) { actions.Add(action); }

			public void Remove(Action<T> action) { if (!invokeProcess) actions.Remove(action); else if (HasAction(action)) removed.Add(action); }

			public bool HasActions() { return actions.Count > removed.Count; }

			public bool HasAction(Action<T> action) { return actions.Contains(action) && !removed.Contains(action); }

			private void Invoke(T value)
			{
				invokeProcess = true;
				try
				{
					for (int i = 0, count = actions.Count; i < count; i++)
					{
						if (removed.Contains(actions[i])) continue;
						try { actions[i](value); }
						catch (Exception exception) when (_onCatchException != null) { _onCatchException(exception); }
					}
				}
				finally
				{
					invokeProcess = false;
					foreach (var action in removed) actions.Remove(action);
					removed.Clear();
				}
			}
		}

		private interface IHandlerInfo
		{
			// Methods

			void Invoke(object value);
		}

		// Fields
		private readonly Action<Exception> _onCatchUnhandledException;
		private readonly bool _throwIfReSubscription;
		private readonly Dictionary<Type, IHandlerInfo> handlers;

		// Methods

		public MessageBus(Action<Exception> onCatchUnhandledException = null, bool throwIfReSubscription = false) { _onCatchUnhandledException = onCatchUnhandledException; _throwIfReSubscription = throwIfReSubscription; handlers = new Dictionary<Type, IHandlerInfo>(); }

		public void Subscribe<T>(Action<T> handler)
		{
			if (!handlers.TryGetValue(typeof(T), out var info)) handlers[typeof(T)] = info = new HandlerInfo<T>(_onCatchUnhandledException);
			var handlerInfo = (HandlerInfo<T>)info;
			if (_throwIfReSubscription && handlerInfo.HasAction(handler)) throw new InvalidOperationException();
			handlerInfo.Add(handler);
		}

		public void Unsubscribe<T>(Action<T> handler)
		{
			if (!handlers.TryGetValue(typeof(T), out var info)) return;
			var handlerInfo = (HandlerInfo<T>)info;
			handlerInfo.Remove(handler);
			if (!handlerInfo.HasActions()) handlers.Remove(typeof(T));
		}

		public void Publish<T>(T message) { if (handlers.TryGetValue(typeof(T), out var info)) info.Invoke(message); }
	}
	public class MonoMessageBus : MonoBehaviour, IMessageBus
	{
		// Fields
		private static MonoMessageBus _instance;
		private readonly IMessageBus _messageBus;

		// Properties
		public static MonoMessageBus Instance { get { return null; } }

		// Methods

		private void Awake() { }

		public void Publish<T>(T message) { }

		public void Subscribe<T>(Action<T> handler) { }

		public void Unsubscribe<T>(Action<T> handler) { }
	}
	public interface IMessageBus
	{
		// Methods

		void Publish<T>(T message);

		void Subscribe<T>(Action<T> handler);

		void Unsubscribe<T>(Action<T> handler);
	}
	public abstract class SerializableMessage
	{
		// Methods

		public abstract void Deserialize(BinaryStream reader);

		public abstract void Serialize(BinaryStream writer);
	}
}
