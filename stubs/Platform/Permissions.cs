// Stand-in for the Android runtime-permission plugin (PermissionPlugin, PermissionManager); a plain stand-in: nothing granted until requested, a request is granted unless refuse is set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PermissionPlugin {
	public enum AndroidPermission { WRITE_EXTERNAL_STORAGE, READ_EXTERNAL_STORAGE }
}

public class PermissionManager {
	static PermissionManager i;
	public static bool refuse;
	static PermissionManager () { Host.OnReset += () => { i = null; refuse = false; }; }
	public static PermissionManager Instance { get { return i ?? (i = new PermissionManager()); } }
	public HashSet<PermissionPlugin.AndroidPermission> granted = new HashSet<PermissionPlugin.AndroidPermission>();

	public void CheckPermissions (PermissionPlugin.AndroidPermission[] permissions, Action<bool> onResult) {
		bool ok = granted.IsSupersetOf(permissions);
		Host.NextFrame(() => onResult?.Invoke(ok));
	}

	public void RequestPermissions (PermissionPlugin.AndroidPermission[] permissions, Action<bool> onResult) {
		if (!refuse) granted.UnionWith(permissions);
		bool ok = granted.IsSupersetOf(permissions);
		Host.NextFrame(() => onResult?.Invoke(ok));
	}
}
