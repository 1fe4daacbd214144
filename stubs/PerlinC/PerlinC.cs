// Stand-in for the PerlinC noise helper: three-dimensional gradient noise in about [-1, 1].
// Each lattice corner gets a pseudo-random gradient from a shuffled table; the corners' dot products
// with the offset are blended with a quintic fade.
public class PerlinC
{
	private static readonly float[,] Gradients =
	{
		{ 1, 1, 0 }, { -1, 1, 0 }, { 1, -1, 0 }, { -1, -1, 0 },
		{ 1, 0, 1 }, { -1, 0, 1 }, { 1, 0, -1 }, { -1, 0, -1 },
		{ 0, 1, 1 }, { 0, -1, 1 }, { 0, 1, -1 }, { 0, -1, -1 }
	};

	private readonly int[] table = new int[512];

	public PerlinC() : this(0)
	{
	}

	private PerlinC(int seed)
	{
		System.Random random = new System.Random(seed);
		int[] order = new int[256];
		for (int i = 0; i < 256; i++)
			order[i] = i;
		for (int i = 255; i > 0; i--)
		{
			int j = random.Next(i + 1);
			int swap = order[i];
			order[i] = order[j];
			order[j] = swap;
		}
		for (int i = 0; i < 512; i++)
			table[i] = order[i & 255];
	}

	public float Noise(float x, float y, float z)
	{
		int xi = Floor(x), yi = Floor(y), zi = Floor(z);
		float fx = x - xi, fy = y - yi, fz = z - zi;
		xi &= 255;
		yi &= 255;
		zi &= 255;
		float u = Fade(fx), v = Fade(fy), w = Fade(fz);

		float x00 = Lerp(u, Corner(xi, yi, zi, fx, fy, fz), Corner(xi + 1, yi, zi, fx - 1, fy, fz));
		float x10 = Lerp(u, Corner(xi, yi + 1, zi, fx, fy - 1, fz), Corner(xi + 1, yi + 1, zi, fx - 1, fy - 1, fz));
		float x01 = Lerp(u, Corner(xi, yi, zi + 1, fx, fy, fz - 1), Corner(xi + 1, yi, zi + 1, fx - 1, fy, fz - 1));
		float x11 = Lerp(u, Corner(xi, yi + 1, zi + 1, fx, fy - 1, fz - 1), Corner(xi + 1, yi + 1, zi + 1, fx - 1, fy - 1, fz - 1));
		return Lerp(w, Lerp(v, x00, x10), Lerp(v, x01, x11));
	}

	private float Corner(int xi, int yi, int zi, float dx, float dy, float dz)
	{
		int g = table[table[table[xi] + yi] + zi] % 12;
		return Gradients[g, 0] * dx + Gradients[g, 1] * dy + Gradients[g, 2] * dz;
	}

	private static int Floor(float f)
	{
		return (int)System.Math.Floor(f);
	}

	private static float Fade(float t)
	{
		return t * t * t * (t * (t * 6 - 15) + 10);
	}

	private static float Lerp(float t, float a, float b)
	{
		return a + t * (b - a);
	}
}
