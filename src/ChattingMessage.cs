/*
 * Stores one chat line (sender id, nickname, text and timestamp) and renders it through ToString
 * as a single labelled line of text.
 */
using UnityEngine;

public class ChattingMessage : MonoBehaviour
{
	private string mUserId;

	private string mNickName;

	private string mMessage;

	private long mTimestamp;

	/// <summary>
	/// Leaves the timestamp at its default of 0 when none is given.
	/// </summary>
	public ChattingMessage(string userId, string nickName, string message)
	{
		this.mUserId = userId;
		this.mMessage = message;
		this.mNickName = nickName;
	}

	public ChattingMessage(string userId, string nickName, string message, long timestamp)
	{
		this.mUserId = userId;
		this.mMessage = message;
		this.mNickName = nickName;
		this.mTimestamp = timestamp;
	}

	public string UserId
	{
		get
		{
			return this.mUserId;
		}
		set
		{
			this.mUserId = value;
		}
	}

	public string NickName
	{
		get
		{
			return this.mNickName;
		}
		set
		{
			this.mNickName = value;
		}
	}

	public string Message
	{
		get
		{
			return this.mMessage;
		}
		set
		{
			this.mMessage = value;
		}
	}

	public long Timestamp
	{
		get
		{
			return this.mTimestamp;
		}
		set
		{
			this.mTimestamp = value;
		}
	}

	/// <summary>
	/// Joins the labelled fields with single spaces and ends with CR LF. For example, userId "u1",
	/// nickName "n1", message "hi" and timestamp 0 give "userId:u1 nickName:n1 message:hi
	/// timestamp:0\r\n", and a null field prints its label with nothing after it.
	/// </summary>
	public override string ToString()
	{
		string text = string.Empty;
		text += "userId:";
		text = text + this.mUserId + " ";
		text += "nickName:";
		text = text + this.mNickName + " ";
		text += "message:";
		text = text + this.mMessage + " ";
		text += "timestamp:";
		text = text + this.mTimestamp + "\r\n";
		return text;
	}
}
