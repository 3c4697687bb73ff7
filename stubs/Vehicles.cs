// Stands in for the vehicle physics and camera scripts that the scenes use: only the static values
// that the scripts in src/ read or set. The host in player/ sets the first two as the car would.
public class CarMain
{
    public static int my_speedKph;
}

public class CarCameras
{
    public static float waitSecond;
}

public class CamSmoothFollow
{
    public static float height;
}
