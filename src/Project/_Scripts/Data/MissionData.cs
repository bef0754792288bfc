// 미션 진행 (m_ID : 미션 번호, m_Grade : 달성 단계, m_Score : 누적 횟수)
public class MissionData
{
	public int m_ID;
	public int m_Grade;
	public int m_Score;
}
