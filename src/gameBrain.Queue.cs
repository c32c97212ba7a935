using UnityEngine;

public partial class GameBrain
{
	/// <summary>
	/// Shows the first queued line as mission text and keeps the rest queued. An empty queue shows
	/// nothing.
	/// </summary>
	public void updateFromQueue()
	{
		if (currentDialogQueue == "")
			return;
		
		int endOfLine = currentDialogQueue.IndexOf("\n");
		if (endOfLine == -1)
		{
			setCurrentMission(currentDialogQueue);
			currentDialogQueue = "";
		}
		else
		{
			setCurrentMission(currentDialogQueue.Substring(0, endOfLine));
			currentDialogQueue = currentDialogQueue.Substring(endOfLine+1);
		}
	}
}
