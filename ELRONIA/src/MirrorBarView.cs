/*
 * Toolbar for choosing one of four mirror modes and a mirror offset. It inflates its own layout
 * and keeps exactly one of the four buttons toggled, like a radio group. Each change goes to the
 * owning MainNornelioActivity: a newly chosen mode is passed to SetMirrorType, and any slider move
 * calls UpdateMirrorOffset, which can read the value back through MirrorOffset.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace ELRONIA{
	class MirrorBarView : LinearLayout{
	
		MainNornelioActivity _mainNornelioActivity;
		
		SeekBar _mirrorOffsetBar;

		NornelioImageButton _mirror1Button;
		NornelioImageButton _mirror2Button;
		NornelioImageButton _mirror3Button;
		NornelioImageButton _mirror4Button;

		/// <summary>
		/// Maps slider progress to a fraction: progress 50 reads as 0.5. Setting 0.257 stores 25
		/// because the int cast truncates. Setting a different value also raises ProgressChanged,
		/// so UpdateMirrorOffset runs then too.
		/// </summary>
		public float MirrorOffset{
			get{
		  		return _mirrorOffsetBar.Progress * 0.01f;
		  	}
			set{
				 _mirrorOffsetBar.Progress = (int)( value * 100);
			}
		}
	
		public MirrorBarView(  MainNornelioActivity  mainNornelioActivity ) : base(mainNornelioActivity){
            _mainNornelioActivity = mainNornelioActivity;
			Initialize ();
		}

		public MirrorBarView(  MainNornelioActivity  mainNornelioActivity, IAttributeSet attrs) : base(mainNornelioActivity, attrs){
            _mainNornelioActivity = mainNornelioActivity;
			Initialize ();
		}
		
		public MirrorBarView(  MainNornelioActivity  mainNornelioActivity, IAttributeSet attrs, int defStyle) : base(mainNornelioActivity, attrs, defStyle){
            _mainNornelioActivity = mainNornelioActivity;
			Initialize ();
		}

		void Initialize ()
		{

			LayoutInflater inflater = Context.GetSystemService (Context.LayoutInflaterService) as LayoutInflater;
			// Inflating with attachToRoot true makes this LinearLayout the parent, so the
			// FindViewById calls below find the buttons on this view.
			inflater.Inflate (Resource.Layout.MirrorBarView, this, true);

			_mirror1Button = FindViewById<NornelioImageButton> (Resource.Id.mirror1Button);
			_mirror2Button = FindViewById<NornelioImageButton> (Resource.Id.mirror2Button);
			_mirror3Button = FindViewById<NornelioImageButton> (Resource.Id.mirror3Button);
			_mirror4Button = FindViewById<NornelioImageButton> (Resource.Id.mirror4Button);

			// The bar opens with the horizontal button marked; SetMirrorType is not called for
			// this initial state.
			_mirror1Button.Toggled = true;

			_mirror1Button.Click += ButtonClicked;
			_mirror2Button.Click += ButtonClicked;
			_mirror3Button.Click += ButtonClicked;
			_mirror4Button.Click += ButtonClicked;

			_mirrorOffsetBar = FindViewById<SeekBar>(Resource.Id.mirrorOffsetBar);
			// Fires on every progress step, including each step of a drag; the activity reads the
			// new value itself through MirrorOffset.
			_mirrorOffsetBar.ProgressChanged += ( object sender, SeekBar.ProgressChangedEventArgs e ) => {
				_mainNornelioActivity.UpdateMirrorOffset();
			};

		}

		void ButtonClicked (object sender, EventArgs e)
		{
			// handle toggling all buttons
			var toggledButton = sender as NornelioImageButton;
			// Clicking the button that is already toggled returns here, so nothing changes and
			// SetMirrorType is not called again for the same mode.
			if( toggledButton.Toggled ) return;
			// All four are cleared before the clicked one is set again, which keeps exactly one
			// button toggled.
			_mirror1Button.Toggled = false;
			_mirror2Button.Toggled = false;
			_mirror3Button.Toggled = false;
			_mirror4Button.Toggled = false;
			if( toggledButton == _mirror1Button ){
				toggledButton.Toggled = true;
				_mainNornelioActivity.SetMirrorType( MirrorType.Horizontal );
				return;
			}
			if( toggledButton == _mirror2Button ){
				toggledButton.Toggled = true;
				_mainNornelioActivity.SetMirrorType( MirrorType.Vertical );
				return;
			}
			if( toggledButton == _mirror3Button ){
				toggledButton.Toggled = true;
				_mainNornelioActivity.SetMirrorType( MirrorType.Concertina );
				return;
			}
			if( toggledButton == _mirror4Button ){
				toggledButton.Toggled = true;
				_mainNornelioActivity.SetMirrorType( MirrorType.CornerQuad );
				return;
			}

		}

	}
	
}
