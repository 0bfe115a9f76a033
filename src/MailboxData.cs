/*
 * Serializable message list, saved by Player as JSON under the mailbox key.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MailboxData
{
	public List<string> messages = new List<string>();
}
