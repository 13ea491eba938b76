using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void TimerOpensTimeUpAfterHundredSeconds()
	{
		Program.Start("GamePlay");
		Program.Do("wait 99");
		Assert.False(Active("timeUpDlg"));
		Program.Do("wait 1");
		Assert.True(Active("timeUpDlg"));
		Assert.Equal(0, Time.timeScale);
	}
}
