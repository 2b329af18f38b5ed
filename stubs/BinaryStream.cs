// Stand-in for NetCode's BinaryStream.
namespace Selvovan.NetCode.Serialization.Serializers
{
	public class BinaryStream
	{
		public byte[] Buffer = new byte[8];
		public int Length;
		public void WriteByte(byte value) { if (Length == Buffer.Length) System.Array.Resize(ref Buffer, Length * 2); Buffer[Length++] = value; }
	}
}
