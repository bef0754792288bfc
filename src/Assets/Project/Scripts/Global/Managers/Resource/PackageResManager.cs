using UnityEngine;
using System;

// 패키지 리소스 매니저 : 리소스가 패키지(Resources)에 들어 있으므로 받을 것이 없다.
[AddComponentMenu("Project/Global/Managers/Resource/PackageResManager")]
public class PackageResManager : MonoBehaviour, IResourceManager
{
    // 리소스 로드.
    public void LoadResource( Action< bool > LoadResourceCallBack )
    {
        LoadResourceCallBack( true );
    }
}
