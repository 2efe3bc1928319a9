/*
 * Maps Java class names in one Java package to managed .NET types for the interop TypeManager.
 * RegisterPackages hands TypeManager the package prefix and a lookup callback. When a class from
 * that package is asked for, the callback builds the mapping table if it is still null and
 * resolves the name through TypeManager.LookupTypeMapping and Type.GetType. The table is filled on
 * the first lookup and kept for later ones.
 */
using System;

namespace Java.Interop {

    internal class __TypeRegistrations {

        private static string[] package_eu_janmuller_android_simplecropimage_mappings;

        public static void RegisterPackages ()
        {
            string[] packages = new string[] {
                "eu/elvetra/android/simplecropimage",
            };
            // The packages array and the converter array are paired by position, so the single
            // converter answers for the single package.
            TypeManager.RegisterPackages (
                    packages,
                    new Converter<string, Type>[] {
                        new Converter<string, Type> (lookup_eu_janmuller_android_simplecropimage_package),
                    });
        }

        private static Type Lookup (string[] mappings, string javaType)
        {
            string managedType = TypeManager.LookupTypeMapping (mappings, javaType);
            // A Java name with no entry in the table yields null rather than throwing.
            if (managedType == null)
                return null;
            return Type.GetType (managedType);
        }

        private static Type lookup_eu_janmuller_android_simplecropimage_package (string klass)
        {
            if (package_eu_janmuller_android_simplecropimage_mappings == null) {
                // Each entry is "javaName:managedName". Nested Java classes use $ and nested
                // managed names use /, so BitmapManager$State pairs with
                // SimpleCropImage.BitmapManager/State.
                package_eu_janmuller_android_simplecropimage_mappings = new string[] {
                    "eu/elvetra/android/simplecropimage/BitmapManager:SimpleCropImage.BitmapManager",
                    "eu/elvetra/android/simplecropimage/BitmapManager$State:SimpleCropImage.BitmapManager/State",
                    "eu/elvetra/android/simplecropimage/BitmapManager$ThreadSet:SimpleCropImage.BitmapManager/ThreadSet",
                    "eu/elvetra/android/simplecropimage/BitmapManager$ThreadStatus:SimpleCropImage.BitmapManager/ThreadStatus",
                    "eu/elvetra/android/simplecropimage/CropImage:SimpleCropImage.CropImage",
                    "eu/elvetra/android/simplecropimage/MonitoredActivity:SimpleCropImage.MonitoredActivity",
                    "eu/elvetra/android/simplecropimage/MonitoredActivity$LifeCycleAdapter:SimpleCropImage.MonitoredActivity/LifeCycleAdapter",
                    "eu/elvetra/android/simplecropimage/RotateBitmap:SimpleCropImage.RotateBitmap",
                    "eu/elvetra/android/simplecropimage/Util:SimpleCropImage.Util",
                    "eu/elvetra/android/simplecropimage/Util$BackgroundJob:SimpleCropImage.Util/BackgroundJob",
                };
            }
            return Lookup (package_eu_janmuller_android_simplecropimage_mappings, klass);
        }

        public __TypeRegistrations ()
        {
        }
    }
}
