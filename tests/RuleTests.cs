using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Played
{
    [Fact]
    public void ALoadedGameKeepsItsCheckpoint()
    {
        PlayerStates.InitGame();
        PlayerStates.Damage();
        PlayerStates.AddArea();
        PlayerStates.Damage();
        new PlayerData().Save(0, PlayerStates.GetConvertPlayerData());
        PlayerStates.InitGame();

        Assert.StartsWith("[Stage1]", Play("LoadScene", "wait 1", "z"));
        PlayerStates.ReStart();
        Assert.Equal(59, PlayerStates.GetLv());
        Assert.Equal(1, PlayerStates.GetDamage());
    }
}
