using System;

// 리소스 매니저 인터페이스.
public interface IResourceManager
{
	void LoadResource( Action< bool > LoadResourceCallBack );
}
