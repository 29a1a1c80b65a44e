public enum eGameState { Playing }

// Each value is the index of its panel in _UIController.UIMenus.
public enum eGameUIState { MainMenu }

public enum eInputControlType { Buttons, SteeringWheel, Accelerometer }

// The names of the vehicle controller's setter methods.
public enum eVehiclePropertySetterType { SetAcceleration, SetMaxSpeed, SetHandling, SetBraking }
