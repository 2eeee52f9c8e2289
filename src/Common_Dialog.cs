/// <summary>
/// The shared OK / Yes-No dialog; all of its behaviour is EX2D_Dialog's.
/// </summary>
public class Common_Dialog : EX2D_Dialog {
}
