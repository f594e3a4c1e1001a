// Stand-in for the PlayMaker visual state-machine package (HutongGames.PlayMaker, PlayMakerFSM); a plain stand-in, not the real package.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker {
	[AttributeUsage(AttributeTargets.Class)]
	public class ActionCategoryAttribute : Attribute {
		public ActionCategoryAttribute (string category) {}
	}

	public abstract class FsmStateAction {
		public Fsm Fsm { get; internal set; }
		public GameObject Owner { get; internal set; }
		public bool Finished { get; internal set; }
		public virtual void OnEnter () {}
		public virtual void OnExit () {}
		public void Finish () {
			Finished = true;
			Fsm?.CheckFinished();
		}
	}

	public class Fsm {
		internal class State { public string name; public FsmStateAction[] actions; public Dictionary<string, string> next = new Dictionary<string, string>(); }
		internal Dictionary<string, State> states = new Dictionary<string, State>();
		internal Dictionary<string, string> global = new Dictionary<string, string>();
		internal State first, active, previous;
		bool entering;

		public string ActiveStateName { get { return active?.name; } }

		public void GotoPreviousState () {
			if (previous != null) Enter(previous);
		}

		internal void Enter (State s) {
			if (active != null) foreach (var a in active.actions) a.OnExit();
			previous = active;
			active = s;
			foreach (var a in s.actions) a.Finished = false;
			entering = true;
			foreach (var a in s.actions) {
				a.OnEnter();
				if (active != s) { entering = false; return; }
			}
			entering = false;
			CheckFinished();
		}

		internal void CheckFinished () {
			if (entering || active == null) return;
			foreach (var a in active.actions) if (!a.Finished) return;
			Event("FINISHED");
		}

		internal void Event (string e) {
			string to;
			if (active != null && active.next.TryGetValue(e, out to) || global.TryGetValue(e, out to)) Enter(states[to]);
		}
	}
}

public class PlayMakerFSM : MonoBehaviour {
	readonly HutongGames.PlayMaker.Fsm fsm = new HutongGames.PlayMaker.Fsm();
	public List<string> events = new List<string>();

	public HutongGames.PlayMaker.Fsm Fsm { get { return fsm; } }
	public string ActiveStateName { get { return fsm.ActiveStateName; } }

	/// <summary>
	/// States and transitions are built in code here, and the first state added becomes the one
	/// Start enters; the real PlayMakerFSM has no AddState, because its graph is authored in the
	/// editor.
	/// </summary>
	public void AddState (string name, params HutongGames.PlayMaker.FsmStateAction[] actions) {
		var s = new HutongGames.PlayMaker.Fsm.State { name = name, actions = actions };
		foreach (var a in actions) { a.Fsm = fsm; a.Owner = gameObject; }
		fsm.states[name] = s;
		if (fsm.first == null) fsm.first = s;
	}

	public void AddTransition (string fromState, string eventName, string toState) { fsm.states[fromState].next[eventName] = toState; }
	public void AddGlobalTransition (string eventName, string toState) { fsm.global[eventName] = toState; }
	public void SetState (string name) { fsm.Enter(fsm.states[name]); }

	/// <summary>
	/// Each sent name is also appended to events, a log the real PlayMakerFSM does not keep.
	/// </summary>
	public void SendEvent (string eventName) {
		events.Add(eventName);
		fsm.Event(eventName);
	}

	void Start () {
		if (fsm.active == null && fsm.first != null) fsm.Enter(fsm.first);
	}
}
