/*
 * The home screen wires its start, ranking and exit buttons and its AR toggle to the shared
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Jump_panel_home : Jump_PnaelBtnabstract {
    public Button startBtn;

    public Button ranklistBtn;

    public Button exitBtn;

    public override void panelInit() {
        //开启AR开关
        ARTog.isOn = true;
        // This is called directly because setting isOn to the value it already holds raises no
        // onValueChanged, so the scene would otherwise not be switched.
        arTogListener(ARTog.isOn);
    }

    public override void Init() {

        startBtn.onClick.AddListener(startListener);
        ranklistBtn.onClick.AddListener(ranklistListener);
        exitBtn.onClick.AddListener(exitListener);

        ARTog.onValueChanged.AddListener(arTogListener);
    }
}
