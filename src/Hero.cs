/// <summary>
/// One saved game: PlayManagment.SaveGame fills it, StoreScene.Save and Load write and read it
/// field by field.
/// </summary>
public class Hero {
	public string name = "";
	public string namePrefab = "";
	public float _cameraSensX, _cameraSensY;
	public float _x, _y, _z, _xRot, _yRot, _zRot, _wRot;
	public float _xBike, _yBike, _zBike, _xRotBike, _yRotBike, _zRotBike, _wRotBike;
	public float _xMoto, _yMoto, _zMoto, _xRotMoto, _yRotMoto, _zRotMoto, _wRotMoto;
	public float _xMotoChop, _yMotoChop, _zMotoChop, _xRotMotoChop, _yRotMotoChop, _zRotMotoChop, _wRotMotoChop;
	public float _xPickUp, _yPickUp, _zPickUp, _xRotPickUp, _yRotPickUp, _zRotPickUp, _wRotPickUp;
	public float _xLamborgini, _yLamborgini, _zLamborgini, _xRotLamborgini, _yRotLamborgini, _zRotLamborgini, _wRotLamborgini;
	public float _xLotus, _yLotus, _zLotus, _xRotLotus, _yRotLotus, _zRotLotus, _wRotLotus;
	public float _xBoatBike, _yBoatBike, _zBoatBike, _xRotBoatBike, _yRotBoatBike, _zRotBoatBike, _wRotBoatBike;
	public float _xBarrel, _yBarrel, _zBarrel, _xRotBarrel, _yRotBarrel, _zRotBarrel, _wRotBarrel;
	public float _xCarBarrel, _yCarBarrel, _zCarBarrel, _xRotCarBarrel, _yRotCarBarrel, _zRotCarBarrel, _wRotCarBarrel;
	public float _additionalTime;
	public int _health, _fireCount, _levelNumber, _currentPlanet;
	public int _moneyCount, _bulletCount, _bulletCountRifle, _currentStar, _stashCount, _stashCountMission;
	public int _currentStrikePower, _currentRunPower, _countLaunchGame, _currentLang;
	public bool _isGameOver, _isWaitScene, _isRatingClicked, _IsStartGameMenu, _IsFirstStartScene, _IsBriefCaseInHand;
	public bool _IsBarrelInCar, _IsBarrelInHand, _isActive, _isOnBike, _isOnMoto, _isOnBoatBike, _isInWater;
	public bool _isCarController, _IsArrested, _IsGotBat, _IsGotPistol, _IsAdsDisabled;
}
