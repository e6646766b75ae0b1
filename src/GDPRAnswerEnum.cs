/// <summary>
/// Three-state answer; NoAnswer is the first member, so default(GDPRAnswerEnum) is NoAnswer.
/// </summary>
public enum GDPRAnswerEnum {
	NoAnswer,
	AnswerYes,
	AnswerNo	
}
