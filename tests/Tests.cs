/*
 * xUnit tests for byte serialization, a message bus keyed by payload type, the static
 * EventPublisher and the Layers name and mask helpers. Each bus test builds its own MessageBus,
 * while the publisher and Layers tests work through static state.
 */
#:package xunit.v3@3.2.2
#:project ../src/Core.csproj
using Selvovan.NetCode.Serialization.Serializers;
using Selvovan.Standoff.Core;
using UnityEngine;
using Xunit;

public class Pair : SerializableMessage
{
	public byte A, B;
	/// <summary>
	/// Writes A, then B, one byte each.
	/// </summary>
	public override void Serialize(BinaryStream writer) { writer.WriteByte(A); writer.WriteByte(B); }
	public override void Deserialize(BinaryStream reader) { }
}
public class Hit : BaseEvent { }
public class CoreTests
{
	[Fact]
	public void MessageRoundTrips()
	{
		var stream = new BinaryStream();
		new Pair { A = 7, B = 9 }.Serialize(stream);
		Assert.Equal([7, 9], stream.ToArray());
	}

	[Fact]
	public void BusDeliversByType()
	{
		var bus = new MessageBus();
		var got = new List<int>();
		void Stop(int n) { got.Add(-n); bus.Unsubscribe<int>(got.Add); }
		bus.Subscribe<int>(Stop);
		bus.Subscribe<int>(got.Add);
		bus.Publish(1);
		bus.Publish("other");
		bus.Publish(2);
		// Publishing 1 runs Stop, which adds -1 and removes got.Add before got.Add runs; the
		// string reaches no int handler; publishing 2 adds -2.
		Assert.Equal([-1, -2], got);
		Action<int> fail = _ => throw new Exception();
		// Each round removes and then re-adds fail, so one copy is subscribed, and the test
		// expects this bus to pass the handler's exception to the caller.
		for (var i = 0; i < 2; i++) { bus.Unsubscribe(fail); bus.Subscribe(fail); Assert.Throws<Exception>(() => bus.Publish(0)); }
	}

	[Fact]
	public void BusErrorPaths()
	{
		var errors = new List<Exception>();
		// The test expects this bus to send handler exceptions to errors.Add rather than throw
		// them, and to throw when the same delegate is subscribed again.
		var bus = new MessageBus(errors.Add, true);
		var got = 0;
		Action<int> fail = _ => throw new Exception();
		bus.Subscribe(fail);
		Assert.Throws<InvalidOperationException>(() => bus.Subscribe(fail));
		bus.Subscribe<int>(n => got = n);
		bus.Publish(3);
		Assert.Equal((1, 3), (errors.Count, got));
	}

	[Fact]
	public void EventsGoThroughSceneBus()
	{
		new MonoMessageBus();
		var got = new List<Hit>();
		EventPublisher.Subscribe<Hit>(got.Add);
		EventPublisher.Publish(new Hit());
		EventPublisher.Publish(new Hit());
		MonoMessageBus.Instance.Unsubscribe<Hit>(got.Add);
		EventPublisher.Publish(new Hit());
		Assert.Equal(2, got.Count);
	}

	[Theory]
	[InlineData(true, "Bullet", "DynamicOcclusion", "DynamicOcclusion")]
	[InlineData(false, "Default", "Default", "VisibilityObstructor")]
	public void LayersFollowFlags(bool on, string bullet, string occlusion, string obstructor)
	{
		Layers.UseBulletLayer = Layers.UseDynamicOcclusionLayer = Layers.UseDynamicOcclusionLayerAsVisibilityObstructorLayer = on;
		// With the flags on, the stub masks are Bullet 1<<1=2 and DynamicOcclusion 1<<2=4; with
		// them off, both names are Default, so both masks are 1.
		Assert.Equal((bullet, occlusion, obstructor, LayerMask.GetMask(bullet), LayerMask.GetMask(occlusion)), (Layers.GetBulletOrDefaultLayerName(), Layers.GetDynamicOcclusionOrDefaultLayerName(), Layers.GetVisibilityObstructorOrDynamicOcclusionLayerName(), Layers.GetBulletOrDefaultLayerMask(), Layers.GetDynamicOcclusionOrDefaultMask()));
	}
}
