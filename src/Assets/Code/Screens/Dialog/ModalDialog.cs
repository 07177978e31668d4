namespace Assets.Code.Screens.Dialog {
  public static class ModalDialog {
    public enum ButtonColor { Green, Red }
    public enum ButtonAction { Close, Confirm }
  }
}
