using UnityEngine;
using Xunit;

public class CoinsTests : HostTest
{
	[Fact]
	public void Job08_CoinsAndCarsGoThroughTheEncryptedPrefs()
	{
		int told = 0;
		MyPrefab.ChangeCoin listener = coin => told = coin;
		MyPrefab._ChangeCoin += listener;
		try
		{
			Assert.Equal("45000\n", Do("call MyPrefab.getCoin"));
			Assert.Equal("45500\n", Do("call MyPrefab.addCoin 500"));
			Assert.Equal(45500, told);
			Assert.Equal("False\nFalse\n", Do("call MyPrefab.purchaseCar golf", "call MyPrefab.isPurchaseCar golf"));
			Assert.Equal("True\n500\nTrue\n", Do("call MyPrefab.purchaseCar bmw", "call MyPrefab.getCoin", "call MyPrefab.isPurchaseCar bmw"));
			Assert.Equal("400\n", Do("call MyPrefab.addCoin -100"));
			Do("call MyPrefab.setActiveCar golf");
			Assert.Equal("golf\n", Do("call MyPrefab.getActiveCar"));
			Assert.NotEqual("golf", PlayerPrefs.GetString(byDes.DESCryp("act_carname")));
		}
		finally { MyPrefab._ChangeCoin -= listener; }
	}
}
