/*
 * Enumerates chat content, message, attachment and reaction kinds; ContentType and MessageType
 * serialize as lowercase strings through EnumMember.
 */
using System.Runtime.Serialization;

namespace LanvaNix.Services.Chat
{
	public enum ContentType
	{
		[EnumMember(Value = "text")]
		Text = 0,
		[EnumMember(Value = "photo")]
		Photo = 1,
		[EnumMember(Value = "gif")]
		Gif = 2,
	}

	public enum MessageType
	{
		[EnumMember(Value = "standard")]
		Standard = 0,
	}

	/// <summary>
	/// Has no EnumMember values, unlike ContentType.
	/// </summary>
	public enum AttachmentType
	{
		Photo = 0,
		Gif,
		Video,
		Pdf
	}

	public enum Emoji
	{
		ThumbsUp = 0,
		ThumbsDown = 1,
		Exclamation = 2,
		Heart = 3,
		Question = 4,
	}
}
