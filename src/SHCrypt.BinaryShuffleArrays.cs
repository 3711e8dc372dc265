/*
 * Permutes byte blocks by a table of 1-based positions. EnOrDe false scatters byte b to
 * HowToShuffle[b] - 1, and true gathers it back, so the two directions undo each other: with table
 * {2,3,1}, {A,B,C} scatters to {C,A,B}.
 */
namespace SecretHolder {
	public partial class SHCrypt {
		public byte[] BinaryShuffle128(bool EnOrDe, byte[] HowToShuffle, byte[] Binarys) {
			byte b;
			byte[] Buff = new byte[128];
			if (EnOrDe == false) {
				b = 0;
				while (b <= 127) {
					Buff[HowToShuffle[b] - 1] = Binarys[b];
					b++;
				}
			} else {
				b = 0;
				while (b <= 127) {
					Buff[b] = Binarys[HowToShuffle[b] - 1];
					b++;
				}
			}
			return Buff;
		}
		
		public byte[] BinaryShuffleAny(bool EnOrDe, byte[] HowToShuffle, byte[] Binarys) {
			int b;
			byte[] Buff = new byte[Binarys.Length];
			if (EnOrDe == false) {
				b = 0;
				while (b <= Binarys.Length - 1) {
					Buff[HowToShuffle[b] - 1] = Binarys[b];
					b++;
				}
			} else {
				b = 0;
				while (b <= Binarys.Length - 1) {
					Buff[b] = Binarys[HowToShuffle[b] - 1];
					b++;
				}
			}
			return Buff;
		}
	
	}

}
