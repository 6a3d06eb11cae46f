/*
 * Packs RandomSeed and TimeRecord into eight bytes as two little-endian Int32 values in that
 * order, and reads them back in the same order. A null array leaves both values at 0.
 */
using System.IO;

[System.Serializable]
public class Lev5GooglePlayTurnbasedMatch {
    
	public Lev5GooglePlayTurnbasedMatch() { }
	
	public Lev5GooglePlayTurnbasedMatch(byte[] b) : this() {
		if (b != null)  {
			// deserialize
			MemoryStream ms = new MemoryStream();
			ms.Write(b, 0, b.Length);
			ms.Seek(0, SeekOrigin.Begin);
			BinaryReader br = new BinaryReader(ms);
			
			// Fewer than eight bytes makes these reads throw EndOfStreamException.
			RandomSeed = br.ReadInt32();
			TimeRecord = br.ReadInt32();
			
			ms.Dispose();
		}
	}
	
	public int RandomSeed { get; set; }
    public int TimeRecord { get; set; }

    // serialize to byte []
    public byte[] ToBytes()
	{
		if (this == null) {
			return null;
		}
		
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
		bw.Write(RandomSeed);
		bw.Write(TimeRecord);
		bw.Flush();
		byte[] res = ms.ToArray();
		return res;
	}
}
