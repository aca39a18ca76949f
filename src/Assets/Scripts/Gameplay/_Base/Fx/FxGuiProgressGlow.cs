public class FxGuiProgressGlow : FxGui {
}
