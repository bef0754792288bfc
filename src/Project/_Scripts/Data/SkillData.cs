// 컬렉션 스킬 등급 (m_ID : CollectionType 번호)
public class SkillData
{
	public int m_ID;
	public int m_Grade;
}
