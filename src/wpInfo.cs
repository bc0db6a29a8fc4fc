using System;

/// <summary>
/// One of the nine item slots: which weapon it holds, how many uses it has left and the serial
/// number that tells two items of the same weapon apart. A serialID of -100 marks an empty slot.
/// </summary>
[Serializable]
public class wpInfo {
	public int id = 0;
	public int life = 0;
	public int maxLife = 0;
	public int serialID = -100;

	public virtual void resetAll(){
		id = 0;
		life = 0;
		maxLife = 0;
		serialID = -100;
	}
}
