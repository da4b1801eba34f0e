/* Stand-in for the map's native render plugin (UnityMapRender: libUnityMapRender.so in the Android build), which
   draws the AMap view into the map's texture on the render thread. Nothing is drawn here: InitMap does nothing and
   the render event that GL.IssuePluginEvent is given draws nothing. Built by Player/Player.csproj with the C compiler. */
static void RenderMap(int eventID) { (void)eventID; }

void InitMap(void) { }

void *GetRenderMapEventFunction(void) { return (void *)RenderMap; }
