/*
 * Creates, on first use, four empty GComponents named Sprite, Window, Top and Guide. They are
 * added to GRoot in that order, and getLayer finds one again by name.
 */
using  FairyGUI;

public class LayerManager
{
    
    private static LayerManager _inst;
    private string[] layerNames = new string[]{"Sprite","Window","Top","Guide"};
    
    public static LayerManager getInst()
    {
        if (_inst == null)
        {
            _inst = new LayerManager();
        }

        return _inst;
    }
    
    public LayerManager()
    {
        // The layers exist as soon as the instance does, so getLayer works after any getInst call.
        initLayer();
    }

    public void initLayer(){
        for (var i = 0; i < layerNames.Length; i++){
            GComponent layer = new GComponent();
            layer.name = layerNames[i];
            GRoot._inst.AddChild(layer);
        }
    }

    /// <summary>
    /// Looks the layer up by name among GRoot's children.
    /// </summary>
    public GComponent getLayer(string name){
        return GRoot._inst.GetChild(name).asCom;
    }
}
