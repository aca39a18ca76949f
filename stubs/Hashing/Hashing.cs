// Stand-in for the outside hashing library's MurmurHash and XXHash: seeded hashes of ints/bytes used as deterministic random values.
using System.IO.Hashing;

// MurmurHash3 (32-bit) over the ints' little-endian bytes, with a seed.
public class MurmurHash
{
    readonly uint seed;

    public MurmurHash(int seed)
    {
        this.seed = (uint)seed;
    }

    public uint GetHash(params int[] data)
    {
        uint h = this.seed;
        foreach (int d in data)
        {
            uint k = (uint)d * 0xcc9e2d51;
            k = (k << 15) | (k >> 17);
            k *= 0x1b873593;
            h ^= k;
            h = (h << 13) | (h >> 19);
            h = h * 5 + 0xe6546b64;
        }
        h ^= (uint)(data.Length * 4);
        h ^= h >> 16;
        h *= 0x85ebca6b;
        h ^= h >> 13;
        h *= 0xc2b2ae35;
        h ^= h >> 16;
        return h;
    }

    // In [0, 1).
    public float Value(params int[] data)
    {
        return (this.GetHash(data) >> 8) / 16777216f;
    }

    public float Range(float min, float max, params int[] data)
    {
        return min + (max - min) * this.Value(data);
    }

    // max exclusive.
    public int Range(int min, int max, params int[] data)
    {
        if (max <= min)
        {
            return min;
        }
        return min + (int)(this.GetHash(data) % (uint)(max - min));
    }
}

// XXHash32 with a seed, handed on to System.IO.Hashing.
public class XXHash
{
    readonly int seed;

    public XXHash(int seed)
    {
        this.seed = seed;
    }

    public uint GetHash(byte[] buf)
    {
        return XxHash32.HashToUInt32(buf, this.seed);
    }
}
