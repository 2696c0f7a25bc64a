/*
 * Two classes keep one more than a constructor argument in a public field; the static factory
 * prints the base static value and builds from 5.
 */
using System;

namespace Analysis_Part {
    class Class1 {
        private static int x = 1;
        public int m;
        public Class1() { }
        public Class1(int s) {
            m = s + 1;
        }
        public static Class1 One() {
            Console.WriteLine(x);
            return new Class1(5);
        }
    }
    class Class2 : Class1 {
        private static int x = 10;
        public Class2(int s) {
            m = s + 1;
        }
    }
}
