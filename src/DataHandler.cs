/*
 * Keeps the game's settings, item counts, unlock flags and top-ten score list in one static
 * Hashtable that every DataHandler instance shares, and stores it as encrypted XML in car.xml
 * under Application.persistentDataPath. The constructor fills that table with defaults only when
 * it is null or empty, so the many `new DataHandler()` calls inside the methods act as handles on
 * the same data rather than resets. LoadScoreData decrypts and deserializes the file into a
 * DataList, turns it back into table entries and installs them as the shared table. Until it has
 * run, the table holds only defaults, so a save made earlier would overwrite the file with those
 * defaults plus the one change. Each setter changes one key in the shared table and then rewrites
 * the whole file through WriteFile, which reads every key back, parses it into a DataList and
 * serializes it. The getters parse one key and return -1, or an empty string for the time strings,
 * when the read fails.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Text;

/// <summary>
/// Instance fields other than userDataList carry no data of their own; everything read or saved
/// lives in the static table.
/// </summary>
public class DataHandler
{
	/// <summary>
	/// Static, so a value set through one DataHandler is seen through every other; it stays null
	/// until the first constructor call installs the defaults.
	/// </summary>
	private static Hashtable items;
	// highscore list
	private List<UserData> userDataList = new List<UserData>();
	
	/// <summary>
	/// Default for the fileVersion entry; once a file is loaded the entry holds the version read
	/// from it instead.
	/// </summary>
	private const int fileVer = 2;
	/// <summary>
	/// Directory of the save file; joined with "/" and fileName to form the path every read and
	/// write uses.
	/// </summary>
	private string fileLocation = Application.persistentDataPath;
	private string fileName = "car.xml";

	/// <summary>
	/// Builds a full default table on every call but installs it only when the shared table is null
	/// or empty, so constructing a DataHandler never discards values already loaded or set.
	/// </summary>
	public DataHandler()
	{
		#region Set Hashtable Values
		var tmpHashtable = new Hashtable();
		tmpHashtable.Add("fileVersion",fileVer);
		// The default score list is the list of the instance whose table gets installed; later
		// instances read the list through the table rather than through their own field.
		tmpHashtable.Add("userdata", userDataList);
		tmpHashtable.Add("isMusic",1);
		tmpHashtable.Add("isVibrat",1);
		tmpHashtable.Add("runTime",0);
		tmpHashtable.Add("isRate",0);
		tmpHashtable.Add("currentUser",string.Empty);
		tmpHashtable.Add("isMph",0);
		tmpHashtable.Add("isAutoLock",0);
		tmpHashtable.Add("lastRunTime",string.Empty);
		tmpHashtable.Add("currentMotor",0);
		tmpHashtable.Add("currentRoad",0);
		tmpHashtable.Add("gameVisualAngle",0);
		tmpHashtable.Add("playTime",0);
		tmpHashtable.Add("giftTime",string.Empty);
		tmpHashtable.Add("isGiftUsed",0);
		tmpHashtable.Add("gem",3);
		tmpHashtable.Add("rocket",3);
		tmpHashtable.Add("nitro",3);
		tmpHashtable.Add("giftGem",0);
		tmpHashtable.Add("giftRocket",0);
		tmpHashtable.Add("giftNitro",0);
		tmpHashtable.Add("carlock",0);
		tmpHashtable.Add("roadlock",0);
		tmpHashtable.Add("isUpdateDisplay",1);
		tmpHashtable.Add("updateDisplayTime",string.Empty);
		// Kept as one comma-separated string; nothing in this class splits it, and WriteFile and
		// SaveCarUpdateLevel pass it through unchanged.
		tmpHashtable.Add("carUpdateLevel","0, 0, 0, 0, 0");
		
		// Unlock flags are bools, unlike the int flags above, which is why WriteFile reads them
		// back with bool.Parse on their "True"/"False" text.
		tmpHashtable.Add("isCar1Unlocked", false);
		tmpHashtable.Add("isCar2Unlocked", false);
		tmpHashtable.Add("isCar3Unlocked", false);
		tmpHashtable.Add("isCar4Unlocked", false);
		tmpHashtable.Add("isRoad1Unlocked", false);
		tmpHashtable.Add("isRoad2Unlocked", false);
		tmpHashtable.Add("isRoad3Unlocked", false);
        // scoreCount lives only in memory: WriteFile does not copy it into the DataList, and
        // LoadXmlData sets it back to 0 after reading the file.
        tmpHashtable.Add("scoreCount", 0);
		// Defaults go in on first use, or after an empty table was installed, as can happen when
		// LoadXmlData fails during deserialization; a non-empty table, even a partial one, is
		// kept.
		if (items == null || items.Count == 0) (items) = tmpHashtable;
		#endregion
	}

	#region get/set Methods
	/// <summary>
	/// Returns the shared table itself, not a copy, so changes made to it are seen by every
	/// instance.
	/// </summary>
	public Hashtable getHashTable() 
	{
		return items;
	}
	
	/// <summary>
	/// Hashtable returns null for a key it does not hold, so a missing key comes back as null and
	/// the caller's ToString then throws. The "error" string is returned only when the lookup
	/// itself throws, for example for a null key or before any table exists. Callers that parse
	/// "error" get a FormatException, and callers that cast it to a list get an
	/// InvalidCastException.
	/// </summary>
	public object GetValueFromHashTable(string key)
	{
		try
		{
			return items[key];
		}
		catch
		{
			return "error";
		}
	}
	
	/// <summary>
	/// Swaps the table for every instance at once; LoadScoreData uses it to install what was read
	/// from disk.
	/// </summary>
	public void ReplaceHashtable(Hashtable ht) 
	{
		(items) = ht;
	}
	
	/// <summary>
	/// The indexer adds the key if absent or replaces its value; any exception, such as a null key
	/// or no table yet, is swallowed and the value is simply not set.
	/// </summary>
	public void SetHashTableValue(String key,object value)
	{
		try
		{
			items[key] = value;
		}
		catch
		{
			
		}
	}
	
	/// <summary>
	/// Stores the same list object in the table, so later changes through either reference show up
	/// in both.
	/// </summary>
	public void SetUserDataList(List<UserData> list)
	{
		userDataList = list;
		SetHashTableValue(ItemKeys.userdata.ToString(),userDataList);
	}
	#endregion
	
	/// <summary>
	/// Adding of new data to the high score list
	/// </summary>
	/// <param name="userData"></param>
	public void addUserData(UserData userData) 
	{
		// Works on the list held in the table, not on this instance's field, so entries added
		// through any DataHandler accumulate in one list. An entry is skipped only when a valid
		// existing entry, one with a non-empty name and non-zero score, has the same name and the
		// same score; e.g. ("A", 50) is not added twice, while ("A", 60) is.
		userDataList = ((List<UserData>)GetValueFromHashTable(ItemKeys.userdata.ToString()));
		foreach(UserData u in userDataList)
		{
			if( !string.IsNullOrEmpty(u.name) && u.score != 0 && u.name.Equals(userData.name) && u.score == userData.score)
			{
				return;
			}
		}
		// Add changes the table's list in place; the set that follows stores the same reference
		// back.
		userDataList.Add(userData);
		SetHashTableValue(ItemKeys.userdata.ToString(),userDataList);
	}
	
	/// <summary>
	/// arrange data from highest to lowest score
	/// </summary>
	public void asc() 
	{
		// Sorts the table's list from highest to lowest score and keeps the first ten. With 12
		// entries, RemoveRange(10, 2) drops the two at the end, the lowest; with ten or fewer
		// nothing is removed. List.Sort is not stable, so equal scores may swap places, which
		// decides which tie survives at the cut.
		AscComparer ascComparer = new AscComparer();
		userDataList = ((List<UserData>)GetValueFromHashTable(ItemKeys.userdata.ToString()));
		userDataList.Sort(ascComparer);
		if(userDataList.Count >10)
		{
			userDataList.RemoveRange(10,userDataList.Count - 10);
		}
		SetHashTableValue(ItemKeys.userdata.ToString(),userDataList);
	}		
	
	/// <summary>
	/// write the data to file
	/// </summary>
	/// <param name="dataHandler"></param>
	/// <param name="path"></param>
	private void WriteFile(DataHandler dataHandler, string path)
	{
		#region Set Hashtable Values
		// Copies every persisted entry into a DataList by turning each value into text and parsing
		// it back. This accepts both the int defaults and whatever type a setter stored, as long
		// as the text parses. A missing key gives null, whose ToString throws, so the write stops
		// before the file is opened. The dataHandler argument only gives access to the table,
		// which is the same for every instance.
		var tmpHashtable = new DataList();
		// Copied from the table, so a file written after a load keeps the version that was read
		// rather than fileVer.
		tmpHashtable.FileVersion =int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.fileVersion.ToString()).ToString());
		// The list goes in by reference, so the XML holds it exactly as the table has it,
		// including any sorting and trimming done by asc.
		tmpHashtable.UserDataList = (List<UserData>)dataHandler.GetValueFromHashTable(ItemKeys.userdata.ToString());
		tmpHashtable.IsMusic = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isMusic.ToString()).ToString());
		tmpHashtable.IsVibrat = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isVibrat.ToString()).ToString());
		tmpHashtable.RunTime = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.runTime.ToString()).ToString());
		tmpHashtable.IsRate = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRate.ToString()).ToString());
		tmpHashtable.CurrentUser = dataHandler.GetValueFromHashTable(ItemKeys.currentUser.ToString()).ToString();
		tmpHashtable.IsMph = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isMph.ToString()).ToString());
		tmpHashtable.IsAutoLock = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isAutoLock.ToString()).ToString());
		tmpHashtable.LastRunTime = dataHandler.GetValueFromHashTable(ItemKeys.lastRunTime.ToString()).ToString();
		tmpHashtable.CurrentMotor = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentMotor.ToString()).ToString());
		tmpHashtable.CurrentRoad = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.currentRoad.ToString()).ToString());
		tmpHashtable.GameVisualAngle = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.gameVisualAngle.ToString()).ToString());
		// Parsed as float because SaveData stores a float here; the default int 0 parses as well.
		tmpHashtable.PlayTime = float.Parse(dataHandler.GetValueFromHashTable(ItemKeys.playTime.ToString()).ToString());
		tmpHashtable.GiftTime = dataHandler.GetValueFromHashTable(ItemKeys.giftTime.ToString()).ToString();
		tmpHashtable.IsGiftUsed = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isGiftUsed.ToString()).ToString());
		tmpHashtable.Gem = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.gem.ToString()).ToString());
		tmpHashtable.Rocket = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.rocket.ToString()).ToString());
		tmpHashtable.Nitro = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.nitro.ToString()).ToString());
		tmpHashtable.GiftGem = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.giftGem.ToString()).ToString());
		tmpHashtable.GiftRocket = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.giftRocket.ToString()).ToString());
		tmpHashtable.GiftNitro = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.giftNitro.ToString()).ToString());
		tmpHashtable.Carlock = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.carlock.ToString()).ToString());
		tmpHashtable.Roadlock = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.roadlock.ToString()).ToString());
		tmpHashtable.IsUpdateDisplay = int.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isUpdateDisplay.ToString()).ToString());
		tmpHashtable.UpdateDisplayTime = dataHandler.GetValueFromHashTable(ItemKeys.updateDisplayTime.ToString()).ToString();
		tmpHashtable.CarUpdateLevel = dataHandler.GetValueFromHashTable(ItemKeys.carUpdateLevel.ToString()).ToString();
		
		tmpHashtable.IsCar1Unlocked = bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar1Unlocked.ToString()).ToString());
		tmpHashtable.IsCar2Unlocked = bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar2Unlocked.ToString()).ToString());
		tmpHashtable.IsCar3Unlocked = bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar3Unlocked.ToString()).ToString());
		tmpHashtable.IsCar4Unlocked = bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isCar4Unlocked.ToString()).ToString());
		tmpHashtable.IsRoad1Unlocked = bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad1Unlocked.ToString()).ToString());
		tmpHashtable.IsRoad2Unlocked = bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad2Unlocked.ToString()).ToString());
		tmpHashtable.IsRoad3Unlocked = bool.Parse(dataHandler.GetValueFromHashTable(ItemKeys.isRoad3Unlocked.ToString()).ToString());
		#endregion
		
		#region Serialize object to xml
		// Serializing to a string first means the file is opened only after serialization has
		// succeeded; an exception up to this point leaves the existing file as it was.
		string xmlStr = string.Empty;
		using( StringWriter writer = new StringWriter() )
		{
			var ser = new XmlSerializer( typeof( DataList ) );
			ser.Serialize( writer, tmpHashtable );
			xmlStr = writer.ToString();
			writer.Close();
		}
		#endregion
		
		#region Write to file
		
		
		// A StreamWriter given only a path creates or overwrites the file, so each save replaces
		// its whole content; WriteLine adds a line break after the encrypted text.
		using (StreamWriter outfile = new StreamWriter(path))
		{
			outfile.WriteLine(StringEncryption.Encrypt(xmlStr));
			outfile.Close();
		}
		#endregion
	}
	
	/// <summary>
	/// read the file
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	private Hashtable ReadFile(string path)
	{
		// This empty table is overwritten by the result of LoadXmlData, or the method throws
		// before returning, so it is never what gets returned.
		var hashtable = Hashtable.Synchronized(new Hashtable());
		
		StringBuilder xmlStr = new StringBuilder();
		
		// Throws if the file is missing; LoadScoreData checks File.Exists before calling and
		// catches other read failures. The whole text, trailing line break included, goes to
		// Decrypt.
		using (StreamReader sr = new StreamReader(path)) 
		{
			xmlStr.Append(sr.ReadToEnd());
			
			hashtable = LoadXmlData(StringEncryption.Decrypt(xmlStr.ToString()));
		}
		
		return hashtable;
	}
	
	/// <summary>
	/// load data from loaded file
	/// </summary>
	/// <param name="content"></param>
	/// <returns></returns>
	private Hashtable LoadXmlData(string content)
	{
		
		#region loadData
		// Rebuilds the table from the decrypted XML using the same keys the constructor uses. If
		// anything throws, AndTrack.DeleteHighScore is called and the table is returned holding
		// only the entries added before the failure. When deserialization itself fails, the table
		// is empty, and installing it lets the next constructor call restore the defaults.
		var loadedData = new DataList();
		var hashtable = Hashtable.Synchronized(new Hashtable());
		try
		{
			XmlSerializer xs = new XmlSerializer( typeof( DataList ) );
			using( StringReader reader = new StringReader( content ) )
			{
				// as gives null when the result is not a DataList; the property access that
				// follows then throws into the catch.
				loadedData = xs.Deserialize( reader ) as DataList;
				reader.Close();
			}
			
			hashtable.Add(ItemKeys.fileVersion.ToString(),loadedData.FileVersion);
			
			var userDataList = new List<UserData>();	//skip invalid entries
			// A missing or empty list in the file leaves the score list empty rather than null, so
			// later casts and Adds on it still work.
			if(loadedData.UserDataList!=null && loadedData.UserDataList.Count > 0)
				foreach(UserData u in loadedData.UserDataList)
			{
				// Same validity rule SaveData and addUserData use: a non-empty name and a non-zero
				// score. Valid entries are copied into new UserData objects that carry only name
				// and score.
				if( !string.IsNullOrEmpty(u.name) && u.score != 0 )
				{
					var userData = new UserData();
					userData.name = u.name;
					userData.score = u.score;
					userDataList.Add(userData);
				}
				
			}
			hashtable.Add(ItemKeys.userdata.ToString(),userDataList);
			hashtable.Add(ItemKeys.isMusic.ToString(), loadedData.IsMusic);
			hashtable.Add(ItemKeys.isVibrat.ToString(), loadedData.IsVibrat);
			hashtable.Add(ItemKeys.runTime.ToString(), loadedData.RunTime);
			hashtable.Add(ItemKeys.isRate.ToString(), loadedData.IsRate);
			hashtable.Add(ItemKeys.currentUser.ToString(), loadedData.CurrentUser);
			hashtable.Add(ItemKeys.isMph.ToString(), loadedData.IsMph);
			hashtable.Add(ItemKeys.isAutoLock.ToString(), loadedData.IsAutoLock);
			hashtable.Add(ItemKeys.lastRunTime.ToString(), loadedData.LastRunTime);
			hashtable.Add(ItemKeys.currentMotor.ToString(), loadedData.CurrentMotor);
			hashtable.Add(ItemKeys.currentRoad.ToString(), loadedData.CurrentRoad);
			hashtable.Add(ItemKeys.gameVisualAngle.ToString(), loadedData.GameVisualAngle);
			hashtable.Add(ItemKeys.playTime.ToString(), loadedData.PlayTime);
			hashtable.Add(ItemKeys.giftTime.ToString(), loadedData.GiftTime);
			hashtable.Add(ItemKeys.isGiftUsed.ToString(), loadedData.IsGiftUsed);
			hashtable.Add(ItemKeys.gem.ToString(), loadedData.Gem);
			hashtable.Add(ItemKeys.rocket.ToString(), loadedData.Rocket);
			hashtable.Add(ItemKeys.nitro.ToString(), loadedData.Nitro);
			hashtable.Add(ItemKeys.giftGem.ToString(), loadedData.GiftGem);
			hashtable.Add(ItemKeys.giftRocket.ToString(), loadedData.GiftRocket);
			hashtable.Add(ItemKeys.giftNitro.ToString(), loadedData.GiftNitro);
			hashtable.Add(ItemKeys.carlock.ToString(), loadedData.Carlock);
			hashtable.Add(ItemKeys.roadlock.ToString(), loadedData.Roadlock);
			hashtable.Add(ItemKeys.isUpdateDisplay.ToString(), loadedData.IsUpdateDisplay);
			hashtable.Add(ItemKeys.updateDisplayTime.ToString(), loadedData.UpdateDisplayTime);
			hashtable.Add(ItemKeys.carUpdateLevel.ToString(), loadedData.CarUpdateLevel);
			
			hashtable.Add(ItemKeys.isCar1Unlocked.ToString(), loadedData.IsCar1Unlocked);
			hashtable.Add(ItemKeys.isCar2Unlocked.ToString(), loadedData.IsCar2Unlocked);
			hashtable.Add(ItemKeys.isCar3Unlocked.ToString(), loadedData.IsCar3Unlocked);
			hashtable.Add(ItemKeys.isCar4Unlocked.ToString(), loadedData.IsCar4Unlocked);
			hashtable.Add(ItemKeys.isRoad1Unlocked.ToString(), loadedData.IsRoad1Unlocked);
			hashtable.Add(ItemKeys.isRoad2Unlocked.ToString(), loadedData.IsRoad2Unlocked);
			hashtable.Add(ItemKeys.isRoad3Unlocked.ToString(), loadedData.IsRoad3Unlocked);
            // Not read from the file; it is always 0 after a load.
            hashtable.Add(ItemKeys.scoreCount.ToString(), 0);
		}
		catch
		{
			AndTrack.DeleteHighScore();
		}
		#endregion
		return hashtable;
	}
	
	/// <summary>
	/// version of the file
	/// </summary>
	public int LoadFileVersion()
	{
		// Returns the version from the file once one has been loaded, otherwise fileVer, and -1
		// when the entry is missing or not an int.
		int fileVersion = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			fileVersion = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.fileVersion.ToString()).ToString());
			
			return fileVersion;
		}
		catch
		{
			return -1;
		}
	}
	
	/// <summary>
	/// loads the data from file
	/// </summary>
	public void LoadScoreData() 
	{
		try
		{		
			Hashtable newTable;
			// When the file exists, its decoded contents replace the shared table. Otherwise the
			// constructor ensures defaults and the existing table is handed back, so the
			// replacement changes nothing. A failure inside LoadXmlData does not reach the catch
			// here, because that method handles its own errors and returns a partial or empty
			// table, which is then installed.
			if(File.Exists(fileLocation + "/" + fileName))
				newTable = ReadFile(fileLocation + "/" + fileName);
			else
			{
				DataHandler dataHandler = new DataHandler();
				newTable = dataHandler.getHashTable();
			}
			// The new instance is only a way to reach the static table; the replacement applies to
			// every DataHandler.
			new DataHandler().ReplaceHashtable(newTable);
		}
		catch
		{
			AndTrack.DeleteHighScore();	//if has error delete the file
		}
	}
	
	/// <summary>
	/// Save name, score and time for saving
	/// </summary>
	/// <param name="name"></param>
	/// <param name="score"></param>
	/// <param name="playTime"></param>
	public void SaveData(string name, int score, float playTime)
	{
		try
		{
			// Nothing is saved, not even playTime, unless the name is non-empty and the score is
			// non-zero; a score of 0 leaves the file untouched.
			if(!string.IsNullOrEmpty(name) && score != 0)
			{
				DataHandler tmpHandler = new DataHandler();
				var userData = new UserData();
				userData.name = name;
				userData.score = score;
				
				// The entry is added before asc runs so that it is sorted and the list trimmed to
				// ten before WriteFile writes it. A new score lower than all ten kept ones is
				// added and then removed again.
				tmpHandler.addUserData(userData);
				tmpHandler.SetHashTableValue(ItemKeys.playTime.ToString(),playTime);
				tmpHandler.asc();
				
				WriteFile(tmpHandler, fileLocation + "/" + fileName);	
			}
		}
		catch
		{
		}
	}
	/// <summary>
	/// Save boost amount
	/// </summary>
	/// <param name="amount"></param>
	public void SaveNitroAmount(int amount)
	{
		// Same pattern as the setters below: set one key in the shared table, then rewrite the
		// whole file with all current values. Errors are swallowed, and because the table changes
		// before WriteFile runs, a failed write still leaves the new value in memory.
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.nitro.ToString(),amount);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);
		}
		catch
		{
		}
	}
	
	public void SaveGiftNitroAmount(int amount)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.giftNitro.ToString(),amount);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);
		}
		catch
		{
		}
	}
	
	public void NitroUsed()
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// Decrements only when the count is above zero, so this method never takes it below 0;
			// e.g. 3 becomes 2 and is written, while 0 returns with no write. A value that does
			// not parse ends in the empty catch with no change.
			if(int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.nitro.ToString()).ToString())>0)
			{
				tmpHandler.SetHashTableValue(ItemKeys.nitro.ToString(),int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.nitro.ToString()).ToString())-1);
				WriteFile(tmpHandler, fileLocation + "/" + fileName);	
			}
			else
				return;
		}
		catch
		{
		}
	}
	
	public void GiftNitroUsed()
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// Same floor-at-zero decrement as NitroUsed, on the giftNitro entry.
			if(int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.giftNitro.ToString()).ToString())>0)
			{
				tmpHandler.SetHashTableValue(ItemKeys.giftNitro.ToString(),int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.giftNitro.ToString()).ToString())-1);
				WriteFile(tmpHandler, fileLocation + "/" + fileName);	
			}
			else
				return;
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// save the rocket amount
	/// </summary>
	/// <param name="amount"></param>
	public void SaveRocketAmount(int amount)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.rocket.ToString(),amount);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}
	}
	
	public void SaveGiftRocketAmount(int amount)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.giftRocket.ToString(),amount);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}
	}
	
	public void RocketUsed()
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// Same floor-at-zero decrement, on the rocket entry.
			if(int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.rocket.ToString()).ToString())>0)
			{
				tmpHandler.SetHashTableValue(ItemKeys.rocket.ToString(),int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.rocket.ToString()).ToString())-1);
				WriteFile(tmpHandler, fileLocation + "/" + fileName);	
			}
			else
				return;
		}
		catch
		{
		}
	}
	
	public void GiftRocketUsed()
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// Same floor-at-zero decrement, on the giftRocket entry.
			if(int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.giftRocket.ToString()).ToString())>0)
			{
				tmpHandler.SetHashTableValue(ItemKeys.giftRocket.ToString(),int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.giftRocket.ToString()).ToString())-1);
				WriteFile(tmpHandler, fileLocation + "/" + fileName);	
			}
			else
				return;
		}
		catch
		{
		}
	}
	
	public void saveGemAmount(int amount)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// The amount is stored as given, with no range check; WriteFile later needs its text
			// to parse as an int.
			tmpHandler.SetHashTableValue(ItemKeys.gem.ToString(),amount);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}
	}
	
	public void saveGiftGemAmount(int amount)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.giftGem.ToString(),amount);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}
	}	
	
	public void saveGiftTime(string time)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// The string is stored and written unchanged; nothing here checks its format.
			tmpHandler.SetHashTableValue(ItemKeys.giftTime.ToString(),time);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}
	}
	
	public void saveIsGiftUsed(int isUsed)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isGiftUsed.ToString(),isUsed);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}
	}
	
	public void saveUpdateDisplayTime(string time)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.updateDisplayTime.ToString(),time);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// loading of the nitro amount
	/// </summary>
	/// <returns></returns>
	public int LoadNitroAmount()
	{
		int amount = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			// Returns -1 instead of a count when the entry is missing or its text is not an int,
			// e.g. when GetValueFromHashTable gave back "error"; the other amount getters follow
			// the same rule.
			amount = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.nitro.ToString()).ToString());
			return amount;
		}
		catch
		{
			return -1;
		}
	}
	
	public int LoadGiftNitroAmount()
	{
		int amount = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			amount = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.giftNitro.ToString()).ToString());
			return amount;
		}
		catch
		{
			return -1;
		}
	}
	/// <summary>
	/// loading of the amount of rockets
	/// </summary>
	/// <returns></returns>
	public int LoadRocketAmount()
	{
		int amount = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			amount = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.rocket.ToString()).ToString());
			return amount;
		}
		catch
		{
			return -1;
		}
	}
	
	public int LoadGiftRocketAmount()
	{
		int amount = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			amount = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.giftRocket.ToString()).ToString());
			return amount;
		}
		catch
		{
			return -1;
		}
	}
	/// <summary>
	/// loading the gem amount
	/// </summary>
	/// <returns></returns>
	public int LoadGemAmount()
	{
		int amount = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			amount = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.gem.ToString()).ToString());
			return amount;
		}
		catch
		{
			return -1;
		}
	}
	
	public int LoadGiftGemAmount()
	{
		int amount = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			amount = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.giftGem.ToString()).ToString());
			return amount;
		}
		catch
		{
			return -1;
		}
	}
	
	public string LoadGiftTime()
	{
		string time = string.Empty;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			// A failed read also returns string.Empty, the same as the default value, so an unset
			// time and a failed read give the same result.
			time = tmpHandler.GetValueFromHashTable(ItemKeys.giftTime.ToString()).ToString();
			return time;
		}
		catch
		{
			return string.Empty;
		}
	}
	
	public string LoadUpdateDisplayTime()
	{
		string time = string.Empty;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			time = tmpHandler.GetValueFromHashTable(ItemKeys.updateDisplayTime.ToString()).ToString();
			return time;
		}
		catch
		{
			return string.Empty;
		}
	}
	
	public int LoadIsGiftUsed()
	{
		int isUsed = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			// -1 marks a failed read, apart from the 0 stored as the default.
			isUsed = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.isGiftUsed.ToString()).ToString());
			return isUsed;
		}
		catch
		{
			return -1;
		}
	}
	
	/// <summary>
	/// save music status
	/// </summary>
	/// <param name="status"></param>
	public void saveMusicStatus(int status)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isMusic.ToString(),status);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// save vibrat status
	/// </summary>
	/// <param name="status"></param>
	public void saveVibratStatus(int status)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isVibrat.ToString(),status);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// save run time
	/// </summary>
	/// <param name="runTime"></param>
	public void saveRuntime(int runTime)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.runTime.ToString(),runTime);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// save rate status
	/// </summary>
	/// <param name="isRate"></param>
	public void saveRateStatus(int isRate)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isRate.ToString(),isRate);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// save current user
	/// </summary>
	/// <param name="currentUser"></param>
	public void saveCurrentUser(string currentUser)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.currentUser.ToString(),currentUser);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// save is mph
	/// </summary>
	/// <param name="isMph"></param>
	public void saveIsMph(int isMph)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isMph.ToString(),isMph);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	public void saveLockScreen(int isAutoLock)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// Writes to the isAutoLock entry.
			tmpHandler.SetHashTableValue(ItemKeys.isAutoLock.ToString(),isAutoLock);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}	
	}
	
	/// <summary>
	/// save last run time
	/// </summary>
	/// <param name="lastRunTime"></param>
	public void saveLastRunTime(string lastRunTime)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.lastRunTime.ToString(),lastRunTime);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// save current motor
	/// </summary>
	/// <param name="currentMotor"></param>
	public void saveCurrentMotor(int currentMotor)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.currentMotor.ToString(),currentMotor);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// save current road
	/// </summary>
	/// <param name="currentRoad"></param>
	public void saveCurrentRoad(int currentRoad)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.currentRoad.ToString(),currentRoad);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// save current visual angle
	/// </summary>
	/// <param name="gameVisualAngle"></param>
	public void saveCurrentVisualAngel(int gameVisualAngle)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// Writes to the gameVisualAngle entry.
			tmpHandler.SetHashTableValue(ItemKeys.gameVisualAngle.ToString(),gameVisualAngle);
			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	/// <summary>
	/// load car lock
	/// </summary>
	/// <returns></returns>
	public int LoadCarLock()
	{
		int currentlock = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			// Reads carlock, an int entry kept apart from the per-car bool unlock flags.
			currentlock = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.carlock.ToString()).ToString());
			return currentlock;
		}
		catch
		{
			return -1;
		}
	}
	
	public void SaveCarLock(int carlock)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.carlock.ToString(),carlock);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}			
	}
	
	
	public int LoadRoadLock()
	{
		int currentlock = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			currentlock = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.roadlock.ToString()).ToString());
			return currentlock;
		}
		catch
		{
			return -1;
		}
	}
	
	public void SaveRoadLock(int roadlock)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.roadlock.ToString(),roadlock);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}		
	}
	
	public int LoadIsUpdateDisplay()
	{
		int isUpdateDisplay = 0;
		try
		{				
			DataHandler tmpHandler = new DataHandler();
			isUpdateDisplay = int.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.isUpdateDisplay.ToString()).ToString());
			return isUpdateDisplay;
		}
		catch
		{
			return -1;
		}
	}

	public void SaveIsUpdateDisplay(int isUpdateDisplay)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isUpdateDisplay.ToString(),isUpdateDisplay);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}	
	}
	
	
	
	public void SaveCarUpdateLevel(string carUpdateLevel)
	{
		// Unlike the other setters this has no try/catch, so an exception from building the
		// DataList or writing the file reaches the caller, with the new value already set in the
		// table.
		DataHandler tmpHandler = new DataHandler();
		
		tmpHandler.SetHashTableValue(ItemKeys.carUpdateLevel.ToString(),carUpdateLevel);

		WriteFile(tmpHandler, fileLocation + "/" + fileName);	
	}
	
	public void SaveIsCar1Unlocked(bool isUnlocked)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			// Stores a bool; WriteFile reads it back through bool.Parse on its text. The three car
			// and road setters that follow work the same way on their own keys.
			tmpHandler.SetHashTableValue(ItemKeys.isCar1Unlocked.ToString(),isUnlocked);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}				
	}
	
	public void SaveIsCar2Unlocked(bool isUnlocked)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isCar2Unlocked.ToString(),isUnlocked);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}				
	}
	
	public void SaveIsCar3Unlocked(bool isUnlocked)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isCar3Unlocked.ToString(),isUnlocked);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}				
	}
	
	public void SaveIsCar4Unlocked(bool isUnlocked)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isCar4Unlocked.ToString(),isUnlocked);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}				
	}
	
	public void SaveIsRoad1Unlocked(bool isUnlocked)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isRoad1Unlocked.ToString(),isUnlocked);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}				
	}
	
	public void SaveIsRoad2Unlocked(bool isUnlocked)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isRoad2Unlocked.ToString(),isUnlocked);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}				
	}
	
	public void SaveIsRoad3Unlocked(bool isUnlocked)
	{
		try
		{
			DataHandler tmpHandler = new DataHandler();
			
			tmpHandler.SetHashTableValue(ItemKeys.isRoad3Unlocked.ToString(),isUnlocked);

			WriteFile(tmpHandler, fileLocation + "/" + fileName);	
		}
		catch
		{
		}				
	}

    public void SaveScoreCount(float scoreCount)
    {
        try
        {
            DataHandler tmpHandler = new DataHandler();

            // Only the shared table is updated and no WriteFile follows, so the float lasts until
            // a file load replaces the table, after which the entry reads 0.
            tmpHandler.SetHashTableValue(ItemKeys.scoreCount.ToString(), scoreCount);
        }
        catch
        {
        }
    }

    public float LoadScoreCount()
    {
        float scoreCount = 0;
        try
        {
            DataHandler tmpHandler = new DataHandler();
            // Parsing through text returns both the default int 0 and a stored float as a float;
            // -1 marks a failed read.
            scoreCount = float.Parse(tmpHandler.GetValueFromHashTable(ItemKeys.scoreCount.ToString()).ToString());
            return scoreCount;
        }
        catch
        {
            return -1;
        }
    }

	/// <summary>
	/// orders the score list from highest to lowest score
	/// </summary>
	public class AscComparer : IComparer<UserData>
	{
	    public int Compare(UserData x, UserData y)
	    {
		
			// Compares y to x, reversing the usual order so higher scores sort first: for x.score
			// = 5 and y.score = 9 it returns 1, placing x after y.
			return y.score.CompareTo(x.score);
			 			
	    }
	 
	} // AscComparer
}
