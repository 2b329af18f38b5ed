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
}
