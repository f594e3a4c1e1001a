/*
 * Writes and reads one object as XML at a path built from the save folder and the name.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

// A named save file: <persistentDataPath>/<name>.xml holding FileBody as XML.
public class DCFileData {
	public string name;
	public object FileBody { get; set; }

	public string path { get { return Path.Combine(Application.persistentDataPath, name + ".xml"); } }

	public void Save () {
		using (FileStream stream = File.Create(path))
			new XmlSerializer(FileBody.GetType()).Serialize(stream, FileBody);
	}

	public object Load (System.Type type) {
		// Reset first, so a missing file returns null rather than the previous body.
		FileBody = null;
		if (File.Exists(path))
			using (FileStream stream = File.OpenRead(path))
				FileBody = new XmlSerializer(type).Deserialize(stream);
		return FileBody;
	}
}
