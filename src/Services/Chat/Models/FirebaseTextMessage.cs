namespace LanvaNix.Services.Chat
{
	public class FirebaseTextMessage : FirebaseChatMessage
	{

	}
}
