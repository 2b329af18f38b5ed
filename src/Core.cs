/*
 * Routes typed events between Unity code through a publish/subscribe bus, and picks physics layer
 * names from static flags. EventPublisher forwards to the static MonoMessageBus.Instance, which
 * wraps a MessageBus that keeps one handler list per generic type argument. That instance is set
 * only in Awake, so EventPublisher calls made before any MonoMessageBus has woken dereference
 * null.
 */
using Selvovan.NetCode.Serialization.Serializers;
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;
namespace Selvovan.Standoff.Core
{
	/// <summary>
	/// ToArray returns only the first Length bytes of Buffer, so bytes past Length are left out.
	/// </summary>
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
	/// <summary>
	/// Both methods need MonoMessageBus.Instance to be set already.
	/// </summary>
	public class EventPublisher
	{
		// Methods

		public static void Publish<T>(T @event) where T : BaseEvent { MonoMessageBus.Instance.Publish(@event); }

		public static void Subscribe<T>(Action<T> handler) where T : BaseEvent { MonoMessageBus.Instance.Subscribe(handler); }
	}
	/// <summary>
	/// Each flag switches one layer name. For example, with UseBulletLayer false, the bullet mask
	/// is LayerMask.GetMask("Default").
	/// </summary>
	public class Layers
	{
		// Fields
		public static bool UseBulletLayer;
		public static bool UseDynamicOcclusionLayer;
		public static bool UseDynamicOcclusionLayerAsVisibilityObstructorLayer;

		// Methods

		public static int GetBulletOrDefaultLayerMask() { return LayerMask.GetMask(GetBulletOrDefaultLayerName()); }

		public static int GetDynamicOcclusionOrDefaultMask() { return LayerMask.GetMask(GetDynamicOcclusionOrDefaultLayerName()); }

		public static string GetBulletOrDefaultLayerName() { return UseBulletLayer ? "Bullet" : "Default"; }

		public static string GetDynamicOcclusionOrDefaultLayerName() { return UseDynamicOcclusionLayer ? "DynamicOcclusion" : "Default"; }

		/// <summary>
		/// This reads its own flag and does not depend on UseDynamicOcclusionLayer.
		/// </summary>
		public static string GetVisibilityObstructorOrDynamicOcclusionLayerName() { return UseDynamicOcclusionLayerAsVisibilityObstructorLayer ? "DynamicOcclusion" : "VisibilityObstructor"; }

		static Layers() { }
	}
	/// <summary>
	/// Handlers are keyed by the compile-time type argument T, not the runtime type of the message.
	/// Publishing through a base type only reaches subscribers of that base type.
	/// </summary>
	public class MessageBus : IMessageBus
	{
		// Nested Types
		private sealed class HandlerInfo<T> : IHandlerInfo
		{
			// Fields
			private readonly Action<Exception> _onCatchException;
			private readonly List<Action<T>> actions;
			/// <summary>
			/// Holds removals requested while handlers are running. Every entry is also in actions,
			/// because Remove checks HasAction first, so the count comparison in HasActions stays
			/// valid.
			/// </summary>
			private readonly List<Action<T>> removed;
			/// <summary>
			/// While this is true, Remove defers to the removed list instead of editing actions
			/// mid-invoke.
			/// </summary>
			private bool invokeProcess;

			// Methods

			public HandlerInfo(Action<Exception> onCatchException) { _onCatchException = onCatchException; actions = new(); removed = new(); }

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
					// The snapshot lets handlers subscribe or unsubscribe without breaking the
					// loop. Handlers added during this pass do not run until the next publish.
					// With no exception callback, a throwing handler stops the remaining handlers.
					foreach (var action in actions.ToArray())
						if (!removed.Contains(action))
							try { action(value); }
							catch (Exception exception) when (_onCatchException != null) { _onCatchException(exception); }
				}
				finally
				{
					// The finally block applies deferred removals even when a handler threw.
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

		public MessageBus(Action<Exception> onCatchUnhandledException = null, bool throwIfReSubscription = false) { _onCatchUnhandledException = onCatchUnhandledException; _throwIfReSubscription = throwIfReSubscription; handlers = new(); }

		public void Subscribe<T>(Action<T> handler)
		{
			// GetValueOrDefault gives null for an unknown type, so the pattern fails and a fresh
			// HandlerInfo is stored.
			if (handlers.GetValueOrDefault(typeof(T)) is not HandlerInfo<T> handlerInfo) handlers[typeof(T)] = handlerInfo = new(_onCatchUnhandledException);
			if (_throwIfReSubscription && handlerInfo.HasAction(handler)) throw new InvalidOperationException();
			handlerInfo.Add(handler);
		}

		/// <summary>
		/// The type's entry is dropped once no live handlers remain. Pending deferred removals
		/// already count as gone.
		/// </summary>
		public void Unsubscribe<T>(Action<T> handler) { if (handlers.GetValueOrDefault(typeof(T)) is HandlerInfo<T> handlerInfo) { handlerInfo.Remove(handler); if (!handlerInfo.HasActions()) handlers.Remove(typeof(T)); } }

		/// <summary>
		/// Publishing a type with no subscribers does nothing.
		/// </summary>
		public void Publish<T>(T message) { if (handlers.TryGetValue(typeof(T), out var info)) info.Invoke(message); }
	}
	/// <summary>
	/// The inner bus has no exception callback, so handler exceptions reach the publisher.
	/// Whichever instance ran Awake last becomes Instance.
	/// </summary>
	public class MonoMessageBus : MonoBehaviour, IMessageBus
	{
		// Fields
		private static MonoMessageBus _instance;
		private readonly IMessageBus _messageBus;

		// Properties
		public static MonoMessageBus Instance { get { return _instance; } }

		// Methods

		public MonoMessageBus() { _messageBus = new MessageBus(); }

		private void Awake() { _instance = this; }

		public void Publish<T>(T message) { _messageBus.Publish(message); }

		public void Subscribe<T>(Action<T> handler) { _messageBus.Subscribe(handler); }

		public void Unsubscribe<T>(Action<T> handler) { _messageBus.Unsubscribe(handler); }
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
