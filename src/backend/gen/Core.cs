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

			public void Invoke(object value) { }

			public void Add(Action<T> action) { }

			public void Remove(Action<T> action) { }

			public bool HasActions() { return default; }

			public bool HasAction(Action<T> action) { return default; }

			private void Invoke(T value) { }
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

		public void Subscribe<T>(Action<T> handler) { }

		public void Unsubscribe<T>(Action<T> handler) { }

		public void Publish<T>(T message) { }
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
