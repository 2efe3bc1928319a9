namespace ELRONIA
{
	public enum TrackerName {
	    AppTracker, // Tracker used by only this app.
	    GlobalTracker, // Tracker used by all the apps from a company. eg: roll-up tracking.
	    EcommerceTracker, // Tracker used by all ecommerce transactions from a company.
	};

	public enum CameraMode {Overlay, Normal, Mirror};

	public enum NornelioState {TakeFirstPhoto, TakeSecondPhoto, Mirror, FiltersFrameText, Frames, Filters, Text, Overlay, HSL}; 

	public enum OverlayType {Lighten, Darken, Softlight, Multiply, Screen, Overlay, Alpha, None};

	public enum MirrorType {Vertical, Horizontal, Concertina, CornerQuad, None}

	public enum FilterBlend {None, Multiply, Screen};

	public enum MultiTextureRenderMode {Camera, OpenGL}
}
