using UnityEngine;

public partial class GameBrain
{
	/// <summary>
	/// Shows the first queued line as mission text and keeps the rest queued. Empty lines are passed
	/// over; an empty queue shows nothing.
	/// </summary>
	public void updateFromQueue()
	{
		currentDialogQueue = currentDialogQueue.TrimStart('\n');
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
