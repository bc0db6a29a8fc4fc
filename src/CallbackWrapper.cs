using System;

/// <summary>
/// Hands a method with no arguments to the Boo side as an ICallable, as the stage select does
/// with its close callbacks for the character screen and the item panel.
/// </summary>
[Serializable]
public class CallbackWrapper : Boo.Lang.ICallable {
	private Action callback;

	public CallbackWrapper(Action callback){
		this.callback = callback;
	}

	public object Call(object[] args){
		callback();
		return null;
	}
}
