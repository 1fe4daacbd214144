/// <summary>
/// Kinds of social action: sharing on a social network, or asking for a review.
/// </summary>
public enum SocialEventType
{
	Facebook,
	Twitter,
	AskForReview
}
