/// <summary>
/// Holds one skin definition: a type, an image and a show image name, an integer light-circle
/// value, and three numbered light slots, each pairing a double intensity with a rotation.
/// Rotations are kept as strings and are not parsed here, so whoever reads them must convert the
/// text. All properties are plain get/set with no checks, and the numbered intensity and rotation
/// properties use lowercase names, unlike the other properties.
/// </summary>
public class SkinDef : BasedDef
{
    private int _type;
    private string _image;
    private string _showImg;
    private int _isLightCircle;
    private double _lightIntensity1;
    private string _lightRotation1;
    private double _lightIntensity2;
    private string _lightRotation2;
    private double _lightIntensity3;
    private string _lightRotation3;

    public int Type
    {
        get => _type;
        set => _type = value;
    }

    public string Image
    {
        get => _image;
        set => _image = value;
    }

    public string ShowImage
    {
        get => _showImg;
        set => _showImg = value;
    }

    public int IsLightCircle
    {
        get => _isLightCircle;
        set => _isLightCircle = value;
    }

    public double lightIntensity1
    {
        get => _lightIntensity1;
        set => _lightIntensity1 = value;
    }

    public string lightRotation1
    {
        get => _lightRotation1;
        set => _lightRotation1 = value;
    }

    public double lightIntensity2
    {
        get => _lightIntensity2;
        set => _lightIntensity2 = value;
    }

    public string lightRotation2
    {
        get => _lightRotation2;
        set => _lightRotation2 = value;
    }

    public double lightIntensity3
    {
        get => _lightIntensity3;
        set => _lightIntensity3 = value;
    }

    public string lightRotation3
    {
        get => _lightRotation3;
        set => _lightRotation3 = value;
    }
}
