using System;

namespace Java.Interop {

    internal class __TypeRegistrations {

        private static string[] package_eu_janmuller_android_simplecropimage_mappings;

        public static void RegisterPackages ()
        {
            string[] packages = new string[] {
                "eu/janmuller/android/simplecropimage",
            };
            TypeManager.RegisterPackages (
                    packages,
                    new Converter<string, Type>[] {
                        new Converter<string, Type> (lookup_eu_janmuller_android_simplecropimage_package),
                    });
        }

        private static Type Lookup (string[] mappings, string javaType)
        {
            string managedType = TypeManager.LookupTypeMapping (mappings, javaType);
            if (managedType == null)
                return null;
            return Type.GetType (managedType);
        }

        private static Type lookup_eu_janmuller_android_simplecropimage_package (string klass)
        {
            if (package_eu_janmuller_android_simplecropimage_mappings == null) {
                package_eu_janmuller_android_simplecropimage_mappings = new string[] {
                    "eu/janmuller/android/simplecropimage/BitmapManager:SimpleCropImage.BitmapManager",
                    "eu/janmuller/android/simplecropimage/BitmapManager$State:SimpleCropImage.BitmapManager/State",
                    "eu/janmuller/android/simplecropimage/BitmapManager$ThreadSet:SimpleCropImage.BitmapManager/ThreadSet",
                    "eu/janmuller/android/simplecropimage/BitmapManager$ThreadStatus:SimpleCropImage.BitmapManager/ThreadStatus",
                    "eu/janmuller/android/simplecropimage/CropImage:SimpleCropImage.CropImage",
                    "eu/janmuller/android/simplecropimage/MonitoredActivity:SimpleCropImage.MonitoredActivity",
                    "eu/janmuller/android/simplecropimage/MonitoredActivity$LifeCycleAdapter:SimpleCropImage.MonitoredActivity/LifeCycleAdapter",
                    "eu/janmuller/android/simplecropimage/RotateBitmap:SimpleCropImage.RotateBitmap",
                    "eu/janmuller/android/simplecropimage/Util:SimpleCropImage.Util",
                    "eu/janmuller/android/simplecropimage/Util$BackgroundJob:SimpleCropImage.Util/BackgroundJob",
                };
            }
            return Lookup (package_eu_janmuller_android_simplecropimage_mappings, klass);
        }

        public __TypeRegistrations ()
        {
        }
    }
}
