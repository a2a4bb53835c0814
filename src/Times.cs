/// <summary>
/// Type of SpinnerScr.remainTime, which nothing reads.
/// </summary>
public class Times {
}
