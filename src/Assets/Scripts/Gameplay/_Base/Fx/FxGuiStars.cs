public class FxGuiStars : FxGui {
}
