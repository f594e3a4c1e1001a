/*
 * Keeps one DCFileData per name, so Load and Save of the same name share its FileBody.
 */
using System.Collections.Generic;

public static class DCFileManager {
	static Dictionary<string, DCFileData> files = new Dictionary<string, DCFileData>();

	public static DCFileData getFileData (string name) {
		DCFileData data;
		// The first use of a name creates its entry; later calls reuse it.
		if (!files.TryGetValue(name, out data))
			files[name] = data = new DCFileData { name = name };
		return data;
	}

	// The saved body, or null when there is no file yet.
	public static T Load<T> (string name) where T : class {
		return getFileData(name).Load(typeof(T)) as T;
	}

	public static void Save (string name, object body) {
		DCFileData data = getFileData(name);
		data.FileBody = body;
		data.Save();
	}
}
