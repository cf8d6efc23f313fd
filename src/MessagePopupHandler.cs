/*
 * Shows one message popup at a time. While the popup is visible, further SetValues calls are
 * queued, and Close hides it and shows the oldest queued message. A message flagged
 * PauseUntilDismiss records the current pause state and pauses the game, and Close hands the
 * recorded state back to TogglePause.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoredMessages
{
	public string Title;
	public string Message;
	public string ContinueMessage;
	
	public bool PauseUntilDismiss;
	
	public StoredMessages(string inTitle, string inMessage, string inContinueMessage, bool inPauseUntilDismiss)
	{
		Title = inTitle;
		Message = inMessage;
		ContinueMessage = inContinueMessage;
		PauseUntilDismiss = inPauseUntilDismiss;
	}
}

public class MessagePopupHandler : MonoBehaviour
{
	public static MessagePopupHandler Instance;
	
	public UILabel MessageTitleLabel;
	public UILabel MessageBodyLabel;
	public UILabel ContinueMessageLabel;
	
	public GameObject MessageContainer;
	
	public List<StoredMessages> MessageQueue = new List<StoredMessages>();
	
	bool PauseStateBeforeMessage;
	bool DidLastPopPause;
	
	void Awake()
	{
		Instance = this;
	}
	
	public void SetValues(string Title, string Message, string ContinueMessage, bool PauseUntilDismiss = false)
	{
		if(MessageContainer.activeSelf)
		{
			MessageQueue.Add(new StoredMessages(Title, Message, ContinueMessage, PauseUntilDismiss));
			return;
		}
		
		MessageContainer.SetActive(true);
			
		// Text is shown lowercased. A null or empty continue message hides the continue label's
		// parent.
		MessageTitleLabel.text = Title.ToLower();
		MessageBodyLabel.text = Message.ToLower();
		
		if(!string.IsNullOrEmpty(ContinueMessage))
		{
			ContinueMessageLabel.text = ContinueMessage.ToLower();
			ContinueMessageLabel.parent.cachedGameObject.SetActive(true);
		}
		else
		{
			ContinueMessageLabel.parent.cachedGameObject.SetActive(false);
		}
		
		DidLastPopPause = PauseUntilDismiss;
		if(PauseUntilDismiss)
		{
			PauseStateBeforeMessage = GameManager.Instance.IsPaused;
			GameManager.Instance.TogglePause(true);
		}
	}
	
	public void Close()
	{
		MessageContainer.SetActive(false);
		
		if(DidLastPopPause)
			GameManager.Instance.TogglePause(PauseStateBeforeMessage);
		
		if(MessageQueue.Count > 0)
		{
			// The container was hidden just above, so this SetValues displays the message instead
			// of re-queuing it. The entry is removed only afterwards.
			SetValues(MessageQueue[0].Title, MessageQueue[0].Message, MessageQueue[0].ContinueMessage, MessageQueue[0].PauseUntilDismiss);
			MessageQueue.RemoveAt(0);
		}
	}
}
