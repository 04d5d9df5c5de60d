// Stand-in for CodeStage Anti-Cheat's obscured types: each value is kept in memory XOR-ed with its own random key.
namespace CodeStage.AntiCheat.ObscuredTypes {
	public struct ObscuredInt {
		int key;
		int hidden;

		ObscuredInt(int value) {
			key = System.Random.Shared.Next();
			hidden = value ^ key;
		}

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt value) { return value.hidden ^ value.key; }
		public static ObscuredInt operator ++(ObscuredInt value) { return (int)value + 1; }
		public static ObscuredInt operator --(ObscuredInt value) { return (int)value - 1; }
		public override string ToString() { return ((int)this).ToString(); }
	}

	public struct ObscuredFloat {
		int key;
		int hidden;

		ObscuredFloat(float value) {
			key = System.Random.Shared.Next();
			hidden = System.BitConverter.SingleToInt32Bits(value) ^ key;
		}

		public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
		public static implicit operator float(ObscuredFloat value) { return System.BitConverter.Int32BitsToSingle(value.hidden ^ value.key); }
		public override string ToString() { return ((float)this).ToString(); }
	}

	public struct ObscuredBool {
		int key;
		int hidden;

		ObscuredBool(bool value) {
			key = System.Random.Shared.Next();
			hidden = (value ? 1 : 0) ^ key;
		}

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
		public static implicit operator bool(ObscuredBool value) { return (value.hidden ^ value.key) != 0; }
		public override string ToString() { return ((bool)this).ToString(); }
	}
}
