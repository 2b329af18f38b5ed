#:package xunit.v3@3.2.2
#:project ../src/Core.csproj
using Selvovan.NetCode.Serialization.Serializers;
using Selvovan.Standoff.Core;
using Xunit;

public class Pair : SerializableMessage
{
	public byte A, B;

	public override void Serialize(BinaryStream writer) { writer.WriteByte(A); writer.WriteByte(B); }

	public override void Deserialize(BinaryStream reader) { A = reader.ReadByte(); B = reader.ReadByte(); }
}

public class CoreTests
{
	[Fact]
	public void MessageRoundTripsThroughStream()
	{
		var stream = new BinaryStream();
		new Pair { A = 7, B = 9 }.Serialize(stream);
		Assert.Equal(new byte[] { 7, 9 }, stream.ToArray());
		var read = new Pair();
		read.Deserialize(stream);
		Assert.Equal((7, 9), (read.A, read.B));
	}

	[Fact]
	public void DeliversByTypeUntilUnsubscribed()
	{
		var bus = new MessageBus();
		var got = new List<int>();
		bus.Subscribe<int>(got.Add);
		bus.Publish(1);
		bus.Publish("other type");
		bus.Unsubscribe<int>(got.Add);
		bus.Publish(2);
		Assert.Equal(new[] { 1 }, got);
	}

	[Fact]
	public void ThrowingHandlerIsReportedOrPropagates()
	{
		var errors = new List<Exception>();
		var bus = new MessageBus(errors.Add);
		var got = 0;
		bus.Subscribe<int>(_ => throw new TimeoutException());
		bus.Subscribe<int>(n => got = n);
		bus.Publish(3);
		Assert.IsType<TimeoutException>(Assert.Single(errors));
		Assert.Equal(3, got);
		bus = new MessageBus();
		bus.Subscribe<int>(_ => throw new TimeoutException());
		Assert.Throws<TimeoutException>(() => bus.Publish(4));
	}

	[Fact]
	public void UnsubscribeInsideHandlerTakesEffectNextPublish()
	{
		var bus = new MessageBus();
		var calls = 0;
		Action<int>? once = null;
		once = _ => { calls++; bus.Unsubscribe(once); };
		bus.Subscribe(once);
		bus.Subscribe<int>(_ => calls += 10);
		bus.Publish(0);
		bus.Publish(0);
		Assert.Equal(21, calls);
	}

	[Fact]
	public void ReSubscriptionRefusedWithGuard()
	{
		var bus = new MessageBus(throwIfReSubscription: true);
		bus.Subscribe<int>(Console.Write);
		Assert.Throws<InvalidOperationException>(() => bus.Subscribe<int>(Console.Write));
	}
}
