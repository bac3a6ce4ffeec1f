/*
 * Create builds the bean, calls Initialize and returns the resulting GameProperties. Initialize
 * loads the TextAsset at ResourceLocation from Resources and parses its text as JSON. If that
 * asset is missing, the as-cast yields null and the ToString call throws. getObject returns null
 * until Initialize has run.
 */
using UnityEngine;

public class GamePropertiesFactoryBean
{
    public string ResourceLocation = "Config/Application";
    private GameProperties gameProperties;

    public static GameProperties Create() 
    {
        GamePropertiesFactoryBean gamePropertiesFactoryBean = new GamePropertiesFactoryBean();
        gamePropertiesFactoryBean.Initialize();
        return gamePropertiesFactoryBean.getObject();
    }
    public void Initialize() 
    {
        LitJson.JsonData objects = LitJson.JsonMapper.ToObject((Resources.Load(ResourceLocation) as TextAsset).ToString());
        gameProperties = new GameProperties(objects);
    }
    public GameProperties getObject() 
    {
        return gameProperties;
    }
}
