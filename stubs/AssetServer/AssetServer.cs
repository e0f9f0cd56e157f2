// Stands in for the game's asset download hosts (downloads.example, assets.example, bundles.example):
// a plain HTTP file server on 127.0.0.1 that answers GET with the file at the request path under
// a folder, or 404. MakeBundles writes the bundles the shop scripts request there: zip files whose
// entries are blank PNG images, padded past the size each script checks.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class AssetServer
{
	static TcpListener listener;
	static string root;

	public static int Start(string folder)
	{
		root = Path.GetFullPath(folder);
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		TcpListener l = listener;
		Task.Run(async () =>
		{
			try
			{
				while (true)
				{
					TcpClient client = await l.AcceptTcpClientAsync();
					_ = Task.Run(() => Answer(client));
				}
			}
			catch (Exception) { } // a closed listener ends the loop
		});
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	static void Answer(TcpClient client)
	{
		using (client)
		{
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = reader.ReadLine().Split(' '); // "GET /path HTTP/1.1" (the target may be absolute)
			while (reader.ReadLine().Length > 0) { }
			string path = Uri.UnescapeDataString(new Uri(new Uri("http://localhost/"), request[1]).AbsolutePath);
			string file = Path.Combine(root, path.TrimStart('/'));
			bool found = File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : new byte[0];
			string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: application/octet-stream\r\nContent-Length: "
				+ body.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			if (request[0] != "HEAD")
				stream.Write(body);
		}
	}

	// Paths and sizes are those the scripts request and check; entry names are the assets' names.
	public static void MakeBundles(string folder)
	{
		for (int id = 1; id <= 9; id++)
		{
			// ClickHouseButtonScript: host + houseIDClicked, phone (At) or tablet (Apl) screens; >= 200000 bytes
			Bundle(folder, "AssetsBundleAt/house_" + id, 200000, "room1", "room2", "room3");
			Bundle(folder, "AssetsBundleApl/house_" + id, 200000, "room1", "room2", "room3");
			// testDB / db/house_image.txt: single images fetched with WWW
			for (int n = 1; n <= 3; n++)
				Write(folder, "HouseImages/" + id + "/a" + n + ".jpg", Png(0));
		}
		// ShopClothesScript: list of the 8 clothes (>= 200000 bytes); clothes1..6 the hero's texture (>= 150000 bytes)
		Bundle(folder, "AssetsBundleClothesAndroid/clothes_list", 200000, "clothes1", "clothes2", "clothes3", "clothes4", "clothes5", "clothes6", "clothes7", "clothes8");
		for (int n = 1; n <= 6; n++)
			Bundle(folder, "AssetsBundleClothesAndroid/clothes" + n, 150000, "clothes" + n);
		// ShopGunScript: the 7 guns and rounds (>= 100000 bytes)
		Bundle(folder, "AssetsBundleGunAndroid/gun_list", 100000, "bat", "pistol", "rifle", "machine_gun", "pistol_rounds", "rifle_rounds", "machine_gun_rounds");
		// ShopLaboratoryScript: the 3 laboratories (>= 100000 bytes)
		Bundle(folder, "AssetsBundleLaboratoryAndroid/laboratory_list", 100000, "laboratory1", "laboratory2", "laboratory3");
	}

	// A zip of a blank image for each name; the example's tutorial scene makes its local bundle with it too.
	public static void Bundle(string folder, string path, int minBytes, params string[] names)
	{
		MemoryStream zip = new MemoryStream();
		using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
			foreach (string name in names)
				using (Stream entry = archive.CreateEntry(name + ".png", CompressionLevel.NoCompression).Open())
					entry.Write(Png(minBytes / names.Length + 1000));
		Write(folder, path, zip.ToArray());
	}

	static void Write(string folder, string path, byte[] data)
	{
		string file = Path.Combine(folder, path);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, data);
	}

	// A blank white 8x8 PNG; pad adds a text chunk of that many spaces.
	static byte[] Png(int pad)
	{
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk(png, "IHDR", new byte[] { 0, 0, 0, 8, 0, 0, 0, 8, 8, 2, 0, 0, 0 });
		MemoryStream pixels = new MemoryStream();
		using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			for (int y = 0; y < 8; y++)
			{
				z.WriteByte(0);
				for (int x = 0; x < 24; x++)
					z.WriteByte(255);
			}
		Chunk(png, "IDAT", pixels.ToArray());
		if (pad > 0)
			Chunk(png, "tEXt", Encoding.ASCII.GetBytes("Comment\0" + new string(' ', pad)));
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] typeAndData = new byte[4 + data.Length];
		Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
		data.CopyTo(typeAndData, 4);
		png.Write(BigEndian((uint)data.Length));
		png.Write(typeAndData);
		png.Write(BigEndian(Crc(typeAndData)));
	}

	static byte[] BigEndian(uint v)
	{
		return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
	}

	static uint Crc(byte[] bytes)
	{
		uint c = 0xFFFFFFFF;
		foreach (byte b in bytes)
		{
			c ^= b;
			for (int k = 0; k < 8; k++)
				c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
		}
		return ~c;
	}
}
