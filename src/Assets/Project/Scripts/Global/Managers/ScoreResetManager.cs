using UnityEngine;

// 주간 점수 초기화 매니저 : 초기화까지 남은 시간 (로그인의 ListResetTime 에서 시작해 매 프레임 줄어든다).
[AddComponentMenu("Project/Global/Managers/ScoreResetManager")]
public class ScoreResetManager : MonoBehaviour
{
    // 초기화까지 남은 시간 (초).
    public float RemainTime { get; set; }
    // 남은 시간을 받은 서버 시각 (DateTime.ToBinary).
    public long ServerTime { get; set; }

    void Update()
    {
        if( RemainTime > 0f )
            RemainTime = System.Math.Max( 0f, RemainTime - Time.deltaTime );
    }
}
