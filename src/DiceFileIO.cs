/*
 * Saves and loads DiceData as compressed binary files under Application.persistentDataPath and
 * lists the files whose names start with dice_. The layout is one type byte, six floats (interior
 * RGB, then exterior RGB), then 1024×1024 height bytes row by row; alpha is not stored, so loaded
 * colours come back opaque.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class DiceFileIO {
	private DiceFileIO(){}
	
	public static bool save(DiceData data) {
		try {
			
			System.IO.MemoryStream memoryStream = new MemoryStream();
			System.IO.BinaryWriter bw = new BinaryWriter(memoryStream);
			bw.Write(data.type);
			bw.Write(data.inter.r);
			bw.Write(data.inter.g);
			bw.Write(data.inter.b);
			bw.Write(data.exter.r);
			bw.Write(data.exter.g);
			bw.Write(data.exter.b);
			// hMap must be at least 1024 in both dimensions, or the write throws and save returns
			// false.
			for(int y = 0; y < 1024; y++) {
				for(int x = 0; x < 1024; x++) {
					bw.Write(data.hMap[y,x]);
				}
			}
			memoryStream.Flush();
			byte[] compresseddata = CLZF2.Compress( memoryStream.GetBuffer() ); //압축
			
			// Dots, underscores and spaces are removed, so "my die.v2" is saved as dice_mydiev2.
			string name = data.name.Replace(".","");
			name = name.Replace("_","");
			name = name.Replace(" ","");
			
			using FileStream file = System.IO.File.Create(addPath("dice_"+name)); // 저장
			file.Write(compresseddata, 0, compresseddata.Length);
			file.Flush();	
			file.Close();
		} catch(System.Exception e) {
			
			Debug.Log("Error saving dice( "+"dice_"+data.name+" ): "+e.ToString());
			return false;
		}
		return true;
	}
	
	//저장된 주사위 파일을 읽어 DiceData를 생성하는 함수.
	public static DiceData load(string name) {
		// name is the full file name including the dice_ prefix, as getList returns it; no prefix
		// is added here.
		byte[,] hMap = new byte[1024,1024];
		Color exter = Color.black;
		Color inter = Color.black;
		byte type=0;
		
		// Opening, reading and decompressing sit outside the try, so a missing or unreadable file
		// throws to the caller.
		FileStream file = File.OpenRead(addPath(name)); 
		byte[] buffer = new byte[file.Length]; 
		int bytesRead = file.Read(buffer, 0, ((int)file.Length)); //해당 파일 읽기 

		file.Close();
		byte[] buffer2 = CLZF2.Decompress(buffer);							//압축해제
		
		System.IO.MemoryStream memoryStream = new MemoryStream(buffer2); //메모리 스트림
		System.IO.BinaryReader br = new BinaryReader(memoryStream);
		try {
			type = br.ReadByte();
			float ir = br.ReadSingle();
			float ig = br.ReadSingle();
			float ib = br.ReadSingle();
			
			float er = br.ReadSingle();
			float eg = br.ReadSingle();
			float eb = br.ReadSingle();
			inter = new Color(ir, ig, ib);
			exter = new Color(er, eg, eb);
			
			for(int y = 0; y < 1024; y++){
				for(int x = 0; x < 1024; x++) {
					hMap[y,x] = br.ReadByte();
				}
			}
		}catch(System.Exception e){
			// A short stream is only logged: fields not yet read keep their defaults (black
			// colours, type 0, zero heights) and a DiceData is still returned.
			Debug.Log("Error loading dice ( "+name+" ): "+e.ToString());
		}
		
		return new DiceData(name, hMap, exter, inter, type);
	}
	
	private static string addPath (string file) { //파일경로 불러오기
		return Application.persistentDataPath + "/" + file;
	}
	
	public static List<FileInfo> getList(){  //dice파일 리스트항목 획득, 리턴
		// An empty name gives the data folder itself, with a trailing slash.
		DirectoryInfo info = new DirectoryInfo (addPath (string.Empty));
		FileInfo[] files =  info.GetFiles("*.*");
		List<FileInfo> returns = new List<FileInfo>();
		foreach(FileInfo file in files)
			if(file.Name.StartsWith("dice_"))
				returns.Add(file);
		return returns;
	}
}
