/*
 * Unknown is first, so it is the default value of any field of this type.
 */
namespace Lanlezo.LaunchOps.Ads {
    public enum EInterstitialPlacement {
		Unknown,
		Reception,
		ER,
		Room1,
		Room2,
		Room3,
		Room4,
		Room5,
		Room6,
		Room7,
		Room8,
		LeftHallway,
		BackHallway,
		RightHallway,
		FrontHallway,
		MiddleHallway,
		Pharmacy,
		Storage,
		Chairs,
		OR,
		ORHallway,
		FirstDeploy,
	}
}
