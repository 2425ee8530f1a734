using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class DebugTmp
{
	ITestOutputHelper o; public DebugTmp(ITestOutputHelper o){this.o=o;}
	void dump(int n){for(int i=n;i<Engine.Lines.Count;i++) if(!Engine.Lines[i].Contains("Time :")) o.WriteLine(Engine.Lines[i]);}
	[Fact]
	public void D() {
		TestGame.Boot();
		TestGame.Do("wait 4","tap Evolution","wait 5");
		GameObject enemy=Engine.FindActive("Enemy01(Clone)");
		o.WriteLine("enemy "+enemy.transform.position);
		TestGame.Do("wait 0.2");
		o.WriteLine("enemy "+enemy.transform.position);
		int n=Engine.Lines.Count;
		TestGame.Do("tap Pause", "tap Exit", "wait 3", "tap Evolution", "wait 8");
		dump(n);
	}
}
