// Browser side of the package stand-ins: element visibility (IntersectionObserver) and the user agent.
window.packageStandIns = {
    observers: new Map(),

    // Watches one element and reports each change of its visibility to dotNetRef.OnIntersectionChanged.
    observe: function (id, element, dotNetRef) {
        const observer = new IntersectionObserver(function (entries) {
            for (const entry of entries) {
                dotNetRef.invokeMethodAsync('OnIntersectionChanged', entry.isIntersecting);
            }
        });
        observer.observe(element);
        window.packageStandIns.observers.set(id, observer);
    },

    unobserve: function (id) {
        const observer = window.packageStandIns.observers.get(id);
        if (observer) {
            observer.disconnect();
            window.packageStandIns.observers.delete(id);
        }
    },

    userAgent: function () {
        return navigator.userAgent;
    }
};
