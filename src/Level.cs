/*
 * Links a level's display name to the file its field is loaded from.
 */
using UnityEngine;
public class Level {
	public string fileName;
	public string name;
	public Level(string fileName, string levelName){
		this.fileName = fileName;
		this.name = levelName;
	}
}
