/// <summary>
/// Picker modes numbered from 1, so the zero default matches no member.
/// </summary>
public enum IOSDateTimePickerMode
{
	Time = 1,
	Date,
	DateAndTime,
	CountdownTimer
}
