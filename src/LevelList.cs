/// <summary>
/// 階級のリスト。最上位の階級の次にも1件（次の階級までのスコア幅用）を持つ
/// </summary>
public class LevelList : DataSetList<int, LevelData>
{

}
