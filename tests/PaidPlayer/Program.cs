// Tests only: the player whose desktop billing stand-ins answer paid (the tests' own call that sets them), so that
// ShopTests can run a purchase through the game's own crediting.
static class PaidPlayer
{
	static int Main()
	{
		DummyGoogleInAppManager.TestPaid = true;
		DummyAppleInAppManager.TestPaid = true;
		return (int) System.Reflection.Assembly.Load("ChocoDozerPlayer").EntryPoint.Invoke(null, null);
	}
}
