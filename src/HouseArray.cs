/*
 * Keeps house listings as semicolon-separated text lines. HouseArray writes each House as one line
 * to a fixed file, reads them back through Test, then attaches image entries from a second file by
 * matching house id. WriteJson rewrites every house's image path to the sale folder plus its id
 * and creates that folder if it is absent.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;


public class House {

  public int
    houseID ,
    housePrice,
    houseRoom,
    houseBath,
    houseSquare,
    houseIsBuy;
  
  public string
    houseAddress = "",
    houseImagePath = "";
  public List<string> houseImageList = new List<string>();

  /// <summary>
  /// Eight fields in a fixed order, which SetFromSaveString reads back by position.
  /// </summary>
  public string GetSaveString()
  {
    return houseID.ToString() 
    + ";" + houseAddress
    + ";" + housePrice.ToString()
    + ";" + houseRoom.ToString()
    + ";" + houseBath.ToString()
    + ";" + houseSquare.ToString()
    + ";" + houseIsBuy.ToString()
    + ";" + houseImagePath;
  }
  public void SetFromSaveString(string str)
  {
    string[] s;
    s = str.Split(';');
    // A line with fewer than 8 fields leaves the house at its defaults, and GetList still adds it.
    if (s != null && s.GetLength(0) > 7)
    {
      houseID = int.Parse(s[0]);
      houseAddress = s[1];
      housePrice = int.Parse(s[2]);
      houseRoom = int.Parse(s[3]);
      houseBath = int.Parse(s[4]);
      houseSquare = int.Parse(s[5]);
      houseIsBuy = int.Parse(s[6]);
      houseImagePath = s[7];
    }
  }
}

public class HouseArray : List<House> {

	static string path = "Assets/Resources/db/house.txt";
  static string pathImageTxt = "Assets/Resources/db/house_image.txt";
  public static string pathImage = "Assets/Resources/company/shop/house/house_sale/";

  public void WriteJson()
  {
    // false overwrites the file instead of appending.
    StreamWriter writer = new StreamWriter(path, false);
    foreach(House house in this)
    {
            house.houseImagePath = $"{pathImage}{house.houseID}";

            writer.WriteLine(house.GetSaveString());
            if (house.houseImagePath.Length > 0 && !Directory.Exists(house.houseImagePath))
      {
        Directory.CreateDirectory(house.houseImagePath);
      }
    }
    writer.Close();
  }
  
  void GetList()
  {
    this.Clear();
    StreamReader reader = new StreamReader(path);
    string str = "";
    while (!reader.EndOfStream)
    {
      str = reader.ReadLine();
      House house = new House();
      house.SetFromSaveString(str);
      this.Add(house);
    }
    reader.Close();

    SetImageListFromFile();
  }


    public void Test()
    {
        GetList();
    }

  public void SetImageListFromFile()
  {
    foreach(House house in this)
    {
      house.houseImageList.Clear();
    }

    StreamReader reader = new StreamReader(pathImageTxt);
    while (!reader.EndOfStream)
    {
      string[] fields;
      // Image lines hold an entry name, a house id and a value; lines with fewer than 3 fields are
      // skipped, and only the first house with that id gets the entry.
      fields = reader.ReadLine().Split(';');
            if (fields != null && fields.GetLength(0) > 2)
      {
        foreach(House house in this)
        {
                    if (house.houseID == int.Parse(fields[1]))
          {
            house.houseImageList.Add(fields[0] + ";" + fields[2]);
            break;
          }
        }
      }
    }
    reader.Close();

  }
}
