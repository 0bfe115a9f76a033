/// <summary>
/// Puts each new message at the front of the mailbox data taken from Player in Start, saves it, and
/// asks PanelManager to refresh the mailbox panel.
/// </summary>
public class Mailbox : Singleton<Mailbox>
{
	private MailboxData data;

	private void Start()
	{
		data = Singleton<Player>.Instance.mailboxData;
	}

	/// <summary>
	/// The newest message comes first.
	/// </summary>
	public void AddMessage(string message)
	{
		data.messages.Insert(0, message);
		Singleton<Player>.Instance.SaveMailbox(data);
		Singleton<PanelManager>.Instance.TryToRefreshInformationInPanel(Panel.Mailbox);
	}
}
