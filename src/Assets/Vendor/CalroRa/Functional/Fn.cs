// The library's callback delegates, in the global namespace so every file sees them.
public delegate void Act<in A>(A a);
public delegate R Fn<out R>();
public delegate R Fn<in A, out R>(A a);
