// Stand-in for the MersenneTwister plug-in (MersenneTwister.MT19937): the MT19937 generator of
// Matsumoto and Nishimura (1998), written from the algorithm's definition. The constructor seeds it
// with 5489, the definition's default seed.
namespace MersenneTwister
{
	public class MT19937
	{
		const int N = 624;
		const int M = 397;
		const uint MATRIX_A = 0x9908b0dfU;
		const uint UPPER_MASK = 0x80000000U;
		const uint LOWER_MASK = 0x7fffffffU;

		readonly uint[] mt = new uint[N];
		int mti;

		public MT19937()
		{
			mt[0] = 5489U;
			for (mti = 1; mti < N; mti++)
				mt[mti] = 1812433253U * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + (uint)mti;
		}

		/// <summary>A number in [0, 0xffffffff].</summary>
		uint genrand_int32()
		{
			if (mti >= N)
			{
				for (int k = 0; k < N; k++)
				{
					uint y = (mt[k] & UPPER_MASK) | (mt[(k + 1) % N] & LOWER_MASK);
					mt[k] = mt[(k + M) % N] ^ (y >> 1) ^ ((y & 1U) != 0 ? MATRIX_A : 0U);
				}
				mti = 0;
			}
			uint r = mt[mti++];
			r ^= r >> 11;
			r ^= (r << 7) & 0x9d2c5680U;
			r ^= (r << 15) & 0xefc60000U;
			r ^= r >> 18;
			return r;
		}

		/// <summary>A number in [0, 0x7fffffff].</summary>
		public int genrand_int31()
		{
			return (int)(genrand_int32() >> 1);
		}

		/// <summary>A number in [0, 1], both ends included.</summary>
		public double genrand_real1()
		{
			return genrand_int32() * (1.0 / 4294967295.0);
		}
	}
}
