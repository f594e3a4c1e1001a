/*
 * Event wrappers whose doAction calls the subscribers, or does nothing when there are none.
 */
using System;

public struct DCAction {
	public event Action OnAction;

	public void doAction () {
		if (OnAction != null)
			OnAction();
	}
}

public struct DCAction<T> {
	public event Action<T> OnAction;

	public void doAction (T value) {
		if (OnAction != null)
			OnAction(value);
	}
}
