using System;

/// <summary>
/// Tells the UI that the level is complete or failed. The events are static, so any instance raises
/// them to every subscriber.
/// </summary>
public class UIDelegate {
	
	public static event Action OnLevelComplete;
	public static event Action OnLevelFail;
	
	public void RaiseOnLevelComplete(){
		if(OnLevelComplete != null)
			OnLevelComplete();
	}
	
	public void RaiseOnLevelFail(){
		if(OnLevelFail != null)
			OnLevelFail();
	}
}
